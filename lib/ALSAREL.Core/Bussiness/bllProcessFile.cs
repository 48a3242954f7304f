/*
 * Keeps process file records in WIS_processfile, each tied to a process step by probill_id.
 * getByProbillID adds display text for the file type and the default flag. getCurrentMaxId reads
 * the table's next auto-increment value minus one.
 */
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
            // typeid 1, 2 and 3 map to labels, and any other value gives a null type_dscr. An
            // isdefault other than 1 shows as 否.
            return DbHelper.Query("select f.*, case f.typeid when 1 then '工艺图档' when 2 then '操作说明' when 3 then '检验说明' end as type_dscr, "
                + "case f.isdefault when 1 then '是' else '否' end as isdefault_dscr from WIS_processfile f where f.probill_id=@probillId order by f.prof_id", new { probillId });
        }

        public WIS_processfile GetOne(int prof_id)
        {
            return DbHelper.First<WIS_processfile>(DbHelper.Query("select * from WIS_processfile where prof_id=@prof_id", new { prof_id }));
        }

        public void Delete(WIS_processfile m)
        {
            // A null record is ignored.
            if (m != null) DbHelper.Execute("delete from WIS_processfile where prof_id=@prof_id", m);
        }

        public bool Add(WIS_processfile m)
        {
            return DbHelper.Insert("WIS_processfile", m) > 0;
        }

        /// <summary>
        /// 已分配的最大ID（下一条记录的ID为其加 1，删除过的ID不再使用）
        /// </summary>
        public int getCurrentMaxId()
        {
            // Read from information_schema. With AUTO_INCREMENT 42 this returns 41, even if rows
            // 40 and 41 were already deleted.
            return Convert.ToInt32(DbHelper.Scalar("select AUTO_INCREMENT - 1 from information_schema.TABLES where TABLE_SCHEMA=database() and TABLE_NAME='WIS_processfile'"));
        }

        public int SaveEdit(WIS_processfile m)
        {
            // Only version, the default flag, the type and the update audit fields change;
            // probill_id and the file reference stay as they are.
            return DbHelper.Execute("update WIS_processfile set version=@version, isdefault=@isdefault, typeid=@typeid, update_userid=@update_userid, "
                + "update_username=@update_username, update_time=@update_time where prof_id=@prof_id", m);
        }
    }
}
