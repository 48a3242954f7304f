using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.EAMS
{
    /// <summary>
    /// 检验业务类：检验机构（EAM_INSPECT_DEPT）、计量器具导入、设备与计量器具的检验记录和检验计划
    /// </summary>
    public partial class bllInspect
    {
        /// <summary>
        /// 检验机构（值 DEPT_ID，文本 DEPT_NAME）
        /// </summary>
        public List<EAM_INSPECT_DEPT> GetInspectDept()
        {
            return DbHelper.ToList<EAM_INSPECT_DEPT>(DbHelper.Query("select * from EAM_INSPECT_DEPT order by SEQ_NO"));
        }

        /// <summary>
        /// 从 Excel 导入计量器具：编码为空或重复（库中已有或同批重复）的一行使整批不导入
        /// </summary>
        public bool SaveMeasure(List<EAM_MEASURE> list, string userId)
        {
            List<string> ids = list.Select(m => m.MEASURE_ID ?? "").ToList();
            if (ids.Any(n => n.Trim() == "") || ids.Distinct().Count() < ids.Count
                || ids.Any(n => DbHelper.Scalar("select 1 from EAM_MEASURE where MEASURE_ID=@ID", new { ID = n }) != null))
            {
                return false;
            }
            bllInstrument bll = new bllInstrument();
            foreach (EAM_MEASURE m in list)
            {
                m.P_ID = Guid.NewGuid().ToString();
                m.CREATE_USER = m.MODIFY_USER = userId;
                m.CREATE_DATE = m.MODIFY_DATE = DateTime.Now;
                if (bll.AddInstrumentInfo(m) == -1)
                {
                    return false;
                }
            }
            return true;
        }

        private const string ByDevice = " in (select DEVICE_NO from EAM_DEVICE_INFO where P_ID=@PID union select MEASURE_ID from EAM_MEASURE where P_ID=@PID)";

        /// <summary>
        /// 设备或计量器具（P_ID）的检验记录
        /// </summary>
        public DataTable GetInspectRecordByDevice(string pid)
        {
            return DbHelper.Query("select DEVICE_ID, DEVICE_NAME, INSPECT_DATE, INSPECT_PERSON, INSPECT_DEPT_NAME, INSPECT_TYPE, CERTIFICATE_CODING "
                + "from EAM_INSPECT_RECORD where DEVICE_ID" + ByDevice + " order by INSPECT_DATE desc", new { PID = pid });
        }

        /// <summary>
        /// 设备或计量器具（P_ID）的检验计划
        /// </summary>
        public DataTable GetMeasurePlanDataByDevice(string pid)
        {
            return DbHelper.Query("select concat(date_format(NEXT_DATE,'%Y-%m'),' 检验计划') as PLAN_NAME, NEXT_DATE as PLAN_DATE, INSPECT_PERSON, INSPECT_DEPT_NAME, INSPECT_DETAILS "
                + "from EAM_INSPECT_PLAN_DETAIL where DEVICE_ID" + ByDevice + " order by NEXT_DATE desc", new { PID = pid });
        }
    }
}
