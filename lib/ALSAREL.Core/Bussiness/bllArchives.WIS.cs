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
        /// 取消该产品该类型档案的默认标志
        /// </summary>
        public void isdefault(string materialId, int typeid)
        {
            DbHelper.Execute("update WIS_productfile set isdefault=0 where material_id=@materialId and typeid=@typeid", new { materialId, typeid });
        }

        /// <summary>
        /// 新增档案，新记录的ID写回 pf_id
        /// </summary>
        public bool Add(WIS_productfile m)
        {
            m.pf_id = Convert.ToInt32(DbHelper.Scalar("insert into WIS_productfile (material_id, version, typeid, isdefault, create_userid, create_username, create_time, "
                + "update_userid, update_username, update_time) values (@material_id, @version, @typeid, @isdefault, @create_userid, @create_username, @create_time, "
                + "@update_userid, @update_username, @update_time); select last_insert_id();", m));
            return m.pf_id > 0;
        }

        public int SaveEdit(WIS_productfile m)
        {
            return DbHelper.Execute("update WIS_productfile set version=@version, typeid=@typeid, isdefault=@isdefault, update_userid=@update_userid, "
                + "update_username=@update_username, update_time=@update_time where pf_id=@pf_id", m);
        }
    }
}
