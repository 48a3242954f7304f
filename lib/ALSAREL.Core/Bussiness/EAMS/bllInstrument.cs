/*
 * Reads and writes measuring-instrument ledger rows in EAM_MEASURE. Parameter values are saved and
 * sort filters are built through the EamSort instance shared with bllInstrumentClassification.
 * Insert and update report an exception as -1, and delete removes an instrument's parameter values
 * before the instrument itself.
 */
using System;
using System.Collections.Generic;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.EAMS
{
    /// <summary>
    /// 计量器具台账业务类（EAM_MEASURE、EAM_MEASURE_PARA_VALUE）
    /// </summary>
    public partial class bllInstrument
    {
        public EAM_MEASURE GetInstrumentInfoByPID(string pid)
        {
            return DbHelper.First<EAM_MEASURE>(DbHelper.Query("select * from EAM_MEASURE where P_ID=@P_ID", new { P_ID = pid }));
        }

        /// <returns>-1 失败</returns>
        public int AddInstrumentInfo(EAM_MEASURE measure)
        {
            try
            {
                return DbHelper.Insert("EAM_MEASURE", measure);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <returns>-1 失败</returns>
        public int UpdateInstrumentInfo(EAM_MEASURE measure)
        {
            try
            {
                return DbHelper.Update("EAM_MEASURE", measure, "P_ID");
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 保存参数值（按 P_ID 新增或修改）
        /// </summary>
        public bool SaveInstrumentParaValue(List<EAM_MEASURE_PARA_VALUE> list, int flag)
        {
            return bllInstrumentClassification.Sort.SaveValues(list);
        }

        /// <summary>
        /// 计量器具台账；分类、部门为空时不筛选，分类含其下级
        /// </summary>
        public List<EAM_MEASURE> GetInstrumentLedger(string sortId, string deptId)
        {
            // "where 1=1" lets each optional filter be appended as " and ...".
            string sql = "select * from EAM_MEASURE where 1=1";
            if (!string.IsNullOrEmpty(sortId))
            {
                // The SORT_ID condition comes from Sort.Descendants. The parameter object below
                // supplies the SORT_ID value.
                sql += " and " + bllInstrumentClassification.Sort.Descendants("SORT_ID");
            }
            // '100000' is treated like an empty deptId: no department filter.
            if (!string.IsNullOrEmpty(deptId) && deptId != "100000")
            {
                sql += " and DEPT_ID=@DEPT_ID";
            }
            // Both parameters are always passed, even when their filter was not added.
            return DbHelper.ToList<EAM_MEASURE>(DbHelper.Query(sql + " order by SEQ_NO, MEASURE_ID", new { SORT_ID = sortId, DEPT_ID = deptId }));
        }

        /// <summary>
        /// 删除计量器具（按 P_ID）及其参数值
        /// </summary>
        public bool DelInstrument(List<EAM_MEASURE> list)
        {
            try
            {
                foreach (EAM_MEASURE m in list)
                {
                    // Parameter values are linked by DEVICE_P_ID and removed before the instrument
                    // row.
                    DbHelper.Execute("delete from EAM_MEASURE_PARA_VALUE where DEVICE_P_ID=@P_ID", new { m.P_ID });
                    DbHelper.Execute("delete from EAM_MEASURE where P_ID=@P_ID", new { m.P_ID });
                }
                // True for any non-empty list, whether or not rows existed. Any exception gives
                // false.
                return list.Count > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
