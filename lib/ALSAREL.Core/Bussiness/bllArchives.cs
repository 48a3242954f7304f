/*
 * Reads one product file record by pf_id, deletes a record, and lists all records of a product.
 * These are the read and delete members of the same partial class.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 产品电子档案业务类（WIS_productfile）
    /// </summary>
    public partial class bllArchives
    {
        /// <summary>
        /// 取得一条档案；没有时返回 null
        /// </summary>
        public WIS_productfile GetOne(int id)
        {
            return DbHelper.First<WIS_productfile>(DbHelper.Query("select * from WIS_productfile where pf_id=@pf_id", new { pf_id = id }));
        }

        /// <summary>
        /// 删除档案记录
        /// </summary>
        public bool Delete(WIS_productfile f)
        {
            // Only f.pf_id is used. The result is true when at least one row was removed.
            return DbHelper.Execute("delete from WIS_productfile where pf_id=@pf_id", new { f.pf_id }) > 0;
        }

        /// <summary>
        /// 某产品的档案，按类型、编号排列
        /// </summary>
        public DataTable GetTables(string objectId)
        {
            // Sorting by typeid and then pf_id groups a product's records by type, with the
            // earlier-created ids first within each type.
            return DbHelper.Query("select * from WIS_productfile where material_id=@material_id order by typeid, pf_id", new { material_id = objectId });
        }
    }
}
