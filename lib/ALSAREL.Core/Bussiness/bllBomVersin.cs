/*
 * Manages BOM versions per material (WIS_bomversion) and their component lines (WIS_bombill). Each
 * line links a parent material to a child material with a per-unit quantity inside one version.
 * Reads join BOM_MATERIAL for names and descriptions through the shared column list and the shared
 * line query. Adding or renaming a version refuses a version name the material already has, and
 * adding a line refuses a child the parent already has. Copying lines between versions is paired
 * with ifBomConflict, and isdefault clears every version's flag for a material.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// BOM 与工艺版本、BOM 组成业务类（WIS_bomversion、WIS_bombill）。每个物料只有一个默认版本。
    /// </summary>
    public class bllBomVersin
    {
        /// <summary>
        /// Column list reused by several selects. It requires BOM_MATERIAL to be aliased m in each
        /// query that uses it.
        /// </summary>
        private const string MaterialColumns = "m.MATERIAL_ID, m.MATERIAL_NAME, m.MATERIAL_DSCR, m.TEXTURE_DSCR, m.SPEC_DSCR, m.MATERIAL_RESOURCE_DSCR, m.MATERIAL_TYPE_DSCR, m.UNIT";
        /// <summary>
        /// Base line query, ending in a space so callers can append a where clause. The left join
        /// keeps lines whose material is absent from BOM_MATERIAL, with null material columns.
        /// </summary>
        private const string Lines = "select b.bombill_id, b.bomver_id, b.parent_id, b.material_id, b.single_num, " + MaterialColumns
            + " from WIS_bombill b left join BOM_MATERIAL m on m.MATERIAL_ID=b.material_id ";

        /// <summary>
        /// 物料的版本
        /// </summary>
        public DataTable GetVWisBomversion(string materialId)
        {
            // isdefault_dscr maps 1 to '是' and any other value, including null, to '否'.
            return DbHelper.Query("select v.bomver_id, v.material_id, v.version, v.isdefault, case v.isdefault when 1 then '是' else '否' end as isdefault_dscr, "
                + "v.create_username, v.create_time, m.MATERIAL_NAME from WIS_bomversion v left join BOM_MATERIAL m on m.MATERIAL_ID=v.material_id "
                + "where v.material_id=@materialId order by v.bomver_id", new { materialId });
        }

        public DataTable selectmid(string materialId)
        {
            return GetVWisBomversion(materialId);
        }

        public void save(WIS_bomversion m)
        {
            DbHelper.Insert("WIS_bomversion", m);
        }

        /// <summary>
        /// 物料还没有版本时建默认版本 1.0
        /// </summary>
        public void selectmid2(string materialId, string userId, string userName)
        {
            // Creates default version "1.0" only when the material has no version rows; otherwise
            // nothing happens. The check and the insert are separate statements.
            if (selectmid(materialId).Rows.Count == 0)
                save(new WIS_bomversion { material_id = materialId, version = "1.0", isdefault = 1, create_userid = userId, create_username = userName, create_time = DateTime.Now });
        }

        /// <summary>
        /// 某版本的全部组成
        /// </summary>
        public DataTable GetVWisBombill(int bomverid)
        {
            return DbHelper.Query(Lines + "where b.bomver_id=@bomverid order by b.bombill_id", new { bomverid });
        }

        /// <summary>
        /// 某版本中父物料 materialid 的组成
        /// </summary>
        public DataTable GetVWisBombill(string materialid, string bomverId)
        {
            return DbHelper.Query(Lines + "where b.bomver_id=@bomverId and b.parent_id=@materialid order by b.bombill_id", new { materialid, bomverId });
        }

        /// <summary>
        /// 把旧版本中旧物料的组成复制到新物料的新版本，返回新版本的组成
        /// </summary>
        public DataTable GetVWisBombill(string oldmaterialId, string oldbomverId, string materialid, string bomverId)
        {
            // Insert-select copies child material_id and single_num of every line under the old
            // parent in the old version, rewriting bomver_id and parent_id to the new ones. No
            // duplicate check is made. The returned table holds all lines of the new parent in the
            // new version, including any that existed before the copy.
            DbHelper.Execute("insert into WIS_bombill (bomver_id, parent_id, material_id, single_num) select @bomverId, @materialid, material_id, single_num "
                + "from WIS_bombill where bomver_id=@oldbomverId and parent_id=@oldmaterialId order by bombill_id", new { oldmaterialId, oldbomverId, materialid, bomverId });
            return GetVWisBombill(materialid, bomverId);
        }

        /// <summary>
        /// 复制是否可行：旧版本的组成里没有目标物料本身（否则物料会成为自己的组成）
        /// </summary>
        public bool ifBomConflict(string oldbomverId, string materialid)
        {
            // True means no conflict. For example, if the old version contains a line whose child
            // is M2 and the target is M2, the count is 1 and the result is false.
            return Convert.ToInt64(DbHelper.Scalar("select count(*) from WIS_bombill where bomver_id=@oldbomverId and material_id=@materialid", new { oldbomverId, materialid })) == 0;
        }

        public void DeleteBomVersion(int bomverid)
        {
            // Only the version row is deleted by this statement; lines are deleted one by one
            // through DeleteBombill.
            DbHelper.Execute("delete from WIS_bomversion where bomver_id=@bomverid", new { bomverid });
        }

        public void DeleteBombill(string bombill_id)
        {
            DbHelper.Execute("delete from WIS_bombill where bombill_id=@bombill_id", new { bombill_id });
        }

        /// <summary>
        /// 用户姓名（admin 为系统管理员）
        /// </summary>
        public DataTable GetUserName(string userId)
        {
            // The union adds a '系统管理员' row when userId is 'admin', so admin gets a name even
            // without a WELVALIA_USERINFO row. If admin also has such a row, two rows come back.
            return DbHelper.Query("select USER_NAME from WELVALIA_USERINFO where USER_ID=@userId union all select '系统管理员' from dual where @userId='admin'", new { userId });
        }

        /// <summary>
        /// 新增版本；该物料已有同名版本时返回 -1
        /// </summary>
        public int AddWisAddBomversion(WIS_bomversion m)
        {
            // Counts versions with the same material_id and version name taken from m. The result
            // is -1 on a match; otherwise it is Insert's return value.
            if (Convert.ToInt64(DbHelper.Scalar("select count(*) from WIS_bomversion where material_id=@material_id and version=@version", m)) > 0) return -1;
            return DbHelper.Insert("WIS_bomversion", m);
        }

        public DataTable GetBOMmaterial(string materialid)
        {
            return DbHelper.Query("select " + MaterialColumns + " from BOM_MATERIAL m where m.MATERIAL_ID=@materialid", new { materialid });
        }

        public DataTable GetVWisBomversionId()
        {
            // Always a single row; bomver_id is null when the table is empty.
            return DbHelper.Query("select max(bomver_id) as bomver_id from WIS_bomversion");
        }

        /// <summary>
        /// 取消该物料全部版本的默认标志
        /// </summary>
        public void isdefault(string materialId)
        {
            DbHelper.Execute("update WIS_bomversion set isdefault=0 where material_id=@materialId", new { materialId });
        }

        /// <summary>
        /// 新增组成；父物料下已有该子物料时返回 -1
        /// </summary>
        public int AddWisAddBombill(WIS_bombill m)
        {
            // The result is -1 when material_id is null or empty, or when the parent's lines in
            // that version already contain the child. Single quotes are doubled for the
            // DataTable.Select filter, so A'B becomes 'A''B'.
            if (string.IsNullOrEmpty(m.material_id) || GetVWisBombill(m.parent_id, m.bomver_id.ToString()).Select("material_id='" + m.material_id.Replace("'", "''") + "'").Length > 0) return -1;
            return DbHelper.Insert("WIS_bombill", m);
        }

        public DataTable GetWisBombillFromEditbill(string bombillid)
        {
            // The Replace aliases the quantity column as SINGLE_NUM in this result only.
            return DbHelper.Query(Lines.Replace("b.single_num", "b.single_num as SINGLE_NUM") + "where b.bombill_id=@bombillid", new { bombillid });
        }

        public int UpdateWisEditBombill(WIS_bombill m)
        {
            // Only the child material and quantity change; bomver_id and parent_id stay as stored.
            return DbHelper.Execute("update WIS_bombill set material_id=@material_id, single_num=@single_num where bombill_id=@bombill_id", m);
        }

        public DataTable GetVWisBomversionFromEditVesion(string bomverid)
        {
            // Inner join, so a version whose material is missing from BOM_MATERIAL returns no row.
            return DbHelper.Query("select " + MaterialColumns + ", v.version as VERSION, v.isdefault as ISDEFAULT from WIS_bomversion v "
                + "join BOM_MATERIAL m on m.MATERIAL_ID=v.material_id where v.bomver_id=@bomverid", new { bomverid });
        }

        /// <summary>
        /// 修改版本；该物料已有另一个同名版本时返回 -1
        /// </summary>
        public int UpdateWisEditBomversion(WIS_bomversion m)
        {
            // bomver_id<>@bomver_id excludes the edited version itself. Saving version "1.0"
            // unchanged therefore passes, while renaming it to another existing "2.0" of the same
            // material returns -1.
            if (Convert.ToInt64(DbHelper.Scalar("select count(*) from WIS_bomversion where material_id=@material_id and version=@version and bomver_id<>@bomver_id", m)) > 0) return -1;
            return DbHelper.Execute("update WIS_bomversion set version=@version, isdefault=@isdefault, update_userid=@update_userid, update_username=@update_username, "
                + "update_time=@update_time where bomver_id=@bomver_id", m);
        }

        /// <summary>
        /// 版本中父物料 materialid 已有的组成
        /// </summary>
        public DataTable GetWisBombill_1(string bomverid, string materialid)
        {
            // Argument order is swapped relative to GetVWisBombill(materialid, bomverId).
            return GetVWisBombill(materialid, bomverid);
        }

        /// <summary>
        /// 可作为 materialid 组成的物料（物料本身除外）
        /// </summary>
        public DataTable GetWisBombill_2(string materialid)
        {
            return DbHelper.Query("select " + MaterialColumns + " from BOM_MATERIAL m where m.MATERIAL_ID<>@materialid order by m.MATERIAL_ID", new { materialid });
        }

        /// <summary>
        /// 可作为 materialid 组成的物料：物料本身及版本中已有的组成除外
        /// </summary>
        public DataTable GetVWisBombillFromAddbill(string bomverid, string materialid)
        {
            // Besides excluding the material itself, the subquery removes children already listed
            // under this parent in this version, so every offered material can pass
            // AddWisAddBombill's duplicate check.
            return DbHelper.Query("select " + MaterialColumns + " from BOM_MATERIAL m where m.MATERIAL_ID<>@materialid and m.MATERIAL_ID not in "
                + "(select b.material_id from WIS_bombill b where b.bomver_id=@bomverid and b.parent_id=@materialid) order by m.MATERIAL_ID", new { bomverid, materialid });
        }

        /// <summary>
        /// pplannum and hlevel are not looked up; they are echoed back as the constant columns
        /// pplan_num and hlevel on every returned row.
        /// </summary>
        private const string NodeVersion = "select v.bomver_id, v.material_id, m.MATERIAL_NAME, v.version, @pplannum as pplan_num, @hlevel as hlevel from WIS_bomversion v "
            + "left join BOM_MATERIAL m on m.MATERIAL_ID=v.material_id ";

        /// <summary>
        /// 树节点的 BOM 版本（按版本ID）及其需求数量
        /// </summary>
        public DataTable GetWisBomversion_2(string id, int pplannum, string hlevel, string ver)
        {
            return DbHelper.Query(NodeVersion + "where v.bomver_id=@id", new { id, pplannum, hlevel });
        }

        /// <summary>
        /// 同一物料选定的版本（版本号 ver）
        /// </summary>
        public DataTable GetWisBomversion_3(string id, int pplannum, string hlevel, string ver)
        {
            // The subquery finds the material of version id, then selects that material's version
            // named ver. The result can be another version of the same material, or no row.
            return DbHelper.Query(NodeVersion + "where v.material_id=(select material_id from WIS_bomversion where bomver_id=@id) and v.version=@ver", new { id, pplannum, hlevel, ver });
        }
    }
}
