/*
 * Maintains product file records in WIS_productfile: it lists materials through bllMaterial,
 * reports the highest id the table has handed out, clears the default flag for one product and
 * file type, and inserts or updates a record.
 */
using System;
using System.Collections.Generic;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 产品电子档案业务类：档案的维护（附件对象 <产品>_No<档案ID>，类型 10）
    /// </summary>
    public partial class bllArchives
    {
        /// <summary>
        /// 全部物料（调用方筛选自制的成品、半成品）
        /// </summary>
        public IEnumerable<BOM_MATERIAL> GetMaterialList()
        {
            return new bllMaterial().GetMaterialList();
        }

        /// <summary>
        /// 已分配的最大ID（下一条记录的ID为其加 1，删除过的ID不再使用）
        /// </summary>
        public int getCurrentMaxId()
        {
            // Reads AUTO_INCREMENT for this table in the current database and subtracts one. For
            // example, a value of 41 gives 40, even when row 40 has since been deleted.
            return Convert.ToInt32(DbHelper.Scalar("select AUTO_INCREMENT - 1 from information_schema.TABLES where TABLE_SCHEMA=database() and TABLE_NAME='WIS_productfile'"));
        }

        /// <summary>
        /// 取消该产品该类型档案的默认标志
        /// </summary>
        public void isdefault(string materialId, int typeid)
        {
            // Clears the flag on every record of this material and type. A record saved afterwards
            // with isdefault=1 is then the only one marked for that pair.
            DbHelper.Execute("update WIS_productfile set isdefault=0 where material_id=@materialId and typeid=@typeid", new { materialId, typeid });
        }

        public bool Add(WIS_productfile m)
        {
            return DbHelper.Insert("WIS_productfile", m) > 0;
        }

        public int SaveEdit(WIS_productfile m)
        {
            // Writes only version, typeid, isdefault and the update fields. material_id and the
            // create fields keep their stored values. The result is the number of affected rows.
            return DbHelper.Execute("update WIS_productfile set version=@version, typeid=@typeid, isdefault=@isdefault, update_userid=@update_userid, "
                + "update_username=@update_username, update_time=@update_time where pf_id=@pf_id", m);
        }
    }
}
