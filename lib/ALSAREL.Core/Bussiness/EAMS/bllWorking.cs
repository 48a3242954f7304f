using System.Data;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness.EAMS
{
    /// <summary>
    /// 设备开停机业务类（EAM_DEVICE_RUNNING_RECORD）
    /// </summary>
    public partial class bllWorking
    {
        /// <summary>
        /// 设备（P_ID）的开停机记录：表 0 为 TYPE（0 停工）、REASON、START_DATE、END_DATE、REMARK
        /// </summary>
        public DataSet InitEquipDetail(string devicePid)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(DbHelper.Query("select TYPE, REASON, START_DATE, END_DATE, REMARK from EAM_DEVICE_RUNNING_RECORD where DEVICE_ID=@ID order by START_DATE desc", new { ID = devicePid }));
            return ds;
        }
    }
}
