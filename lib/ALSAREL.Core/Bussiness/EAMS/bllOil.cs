/*
 * Plain create, read, update and delete over the oil table through DbHelper, with lists ordered by
 * OIL_SEQ and then OIL_ID.
 */
using System;
using System.Collections.Generic;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.EAMS
{
    /// <summary>
    /// 油品业务类（EAM_OIL）
    /// </summary>
    public class bllOil
    {
        /// <summary>
        /// 全部油品（按顺序）
        /// </summary>
        public List<EAM_OIL> getEAM_OIL()
        {
            return DbHelper.ToList<EAM_OIL>(DbHelper.Query("select * from EAM_OIL order by OIL_SEQ, OIL_ID"));
        }

        public List<EAM_OIL> getEAM_OILByID(string oilId)
        {
            return DbHelper.ToList<EAM_OIL>(DbHelper.Query("select * from EAM_OIL where OIL_ID=@oilId", new { oilId }));
        }

        /// <summary>
        /// 最大顺序号
        /// </summary>
        public int getEAM_OILMAXSEQ()
        {
            // ifnull makes an empty table report 0 rather than null, so Convert.ToInt32 never sees
            // DBNull.
            return Convert.ToInt32(DbHelper.Scalar("select ifnull(max(OIL_SEQ),0) from EAM_OIL"));
        }

        /// <returns>大于 0 成功；编号重复时 -1</returns>
        public int addEAM_OIL(EAM_OIL oil)
        {
            try
            {
                // Any insert exception, such as one for a duplicate OIL_ID, becomes -1;
                // updateEAM_OIL has no such catch and lets exceptions through.
                return DbHelper.Insert("EAM_OIL", oil);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <returns>大于 0 成功</returns>
        public int updateEAM_OIL(EAM_OIL oil)
        {
            return DbHelper.Update("EAM_OIL", oil, "OIL_ID");
        }

        /// <returns>删除的行数</returns>
        public int delEAM_OILByID(List<string> ids)
        {
            int count = 0;
            // One delete runs per id; ids that match nothing add 0, so the count can be lower than
            // ids.Count.
            foreach (string id in ids)
            {
                count += DbHelper.Execute("delete from EAM_OIL where OIL_ID=@id", new { id });
            }
            return count;
        }
    }
}
