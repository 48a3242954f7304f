using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 工序文件业务类（WIS_processfile；文件本身是 DMS 附件，类型 20）
    /// </summary>
    public class bllProcessFile
    {
        public DataTable getByProbillID(string probillId)
        {
            return DbHelper.Query("select f.*, case f.typeid when 1 then '工艺图档' when 2 then '操作说明' when 3 then '检验说明' end as type_dscr, "
                + "case f.isdefault when 1 then '是' else '否' end as isdefault_dscr from WIS_processfile f where f.probill_id=@probillId order by f.prof_id", new { probillId });
        }

        public WIS_processfile GetOne(int prof_id)
        {
            return DbHelper.First<WIS_processfile>(DbHelper.Query("select * from WIS_processfile where prof_id=@prof_id", new { prof_id }));
        }

        public void Delete(WIS_processfile m)
        {
            if (m != null) DbHelper.Execute("delete from WIS_processfile where prof_id=@prof_id", m);
        }

        /// <summary>
        /// 新增工序文件，新记录的ID写回 prof_id
        /// </summary>
        public bool Add(WIS_processfile m)
        {
            m.prof_id = Convert.ToInt32(DbHelper.Scalar("insert into WIS_processfile (material_id, probill_id, version, isdefault, typeid, create_userid, create_username, create_time, "
                + "update_userid, update_username, update_time) values (@material_id, @probill_id, @version, @isdefault, @typeid, @create_userid, @create_username, @create_time, "
                + "@update_userid, @update_username, @update_time); select last_insert_id();", m));
            return m.prof_id > 0;
        }

        public int SaveEdit(WIS_processfile m)
        {
            return DbHelper.Execute("update WIS_processfile set version=@version, isdefault=@isdefault, typeid=@typeid, update_userid=@update_userid, "
                + "update_username=@update_username, update_time=@update_time where prof_id=@prof_id", m);
        }
    }
}
