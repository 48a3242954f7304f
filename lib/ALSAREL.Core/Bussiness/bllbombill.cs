/*
 * Reads and writes multi-level BOM data. WIS_bomversion holds a material's versions, one of them
 * marked default, and WIS_bombill holds each version's components. Getbomversion and Getmaterial
 * return the same five columns, so either can serve as a tree's root row. Getbombill_1 expands one
 * level while multiplying the required quantity.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 多级 BOM 业务类（WIS_bombill，各物料取其默认版本）
    /// </summary>
    public class bllbombill
    {
        /// <summary>
        /// 导入组成到版本（父物料为版本的物料）；有不存在的物料时不导入，返回 false
        /// </summary>
        public bool SaveBomBill(List<WIS_bombill> rows, string bomverId)
        {
            // The version's own material becomes parent_id of every imported row. An unknown
            // version returns null and aborts the import.
            object parent = DbHelper.Scalar("select material_id from WIS_bomversion where bomver_id=@bomverId", new { bomverId });
            if (parent == null || rows == null || rows.Count == 0) return false;
            // All component materials are checked before any insert, so one unknown material stops
            // the whole import with nothing written. The row object itself supplies @material_id.
            foreach (WIS_bombill row in rows)
                if (DbHelper.Scalar("select MATERIAL_ID from BOM_MATERIAL where MATERIAL_ID=@material_id", row) == null) return false;
            foreach (WIS_bombill row in rows)
            {
                // Rows are changed in place, so the caller's list afterwards carries the version
                // id and the parent material.
                row.bomver_id = int.Parse(bomverId);
                row.parent_id = parent.ToString();
                DbHelper.Insert("WIS_bombill", row);
            }
            return true;
        }

        /// <summary>
        /// 某版本的组成
        /// </summary>
        public DataTable Getbombill(string bomverId)
        {
            return DbHelper.Query("select b.bombill_id, b.bomver_id, b.material_id, b.parent_id, b.single_num, m.MATERIAL_NAME from WIS_bombill b "
                + "left join BOM_MATERIAL m on m.MATERIAL_ID=b.material_id where b.bomver_id=@bomverId order by b.bombill_id", new { bomverId });
        }

        /// <summary>
        /// 物料的默认版本（树的根行）
        /// </summary>
        public DataTable Getbomversion(string materialId)
        {
            // Only the default version is returned. When no version is marked default the table is
            // empty, and Getmaterial can supply the root row instead. bombill_id is a constant 0
            // because a version row has no component record.
            return DbHelper.Query("select v.bomver_id, 0 as bombill_id, v.material_id, m.MATERIAL_NAME, v.version from WIS_bomversion v "
                + "left join BOM_MATERIAL m on m.MATERIAL_ID=v.material_id where v.material_id=@materialId and v.isdefault=1", new { materialId });
        }

        /// <summary>
        /// 物料某版本的组成：material_id、MATERIAL_NAME、single_num（领料用）
        /// </summary>
        public DataTable GetBom(string materialid, string version)
        {
            return DbHelper.Query("select b.material_id, m.MATERIAL_NAME, b.single_num from WIS_bomversion v join WIS_bombill b on b.bomver_id=v.bomver_id "
                + "left join BOM_MATERIAL m on m.MATERIAL_ID=b.material_id where v.material_id=@materialid and v.version=@version order by b.bombill_id", new { materialid, version });
        }

        /// <summary>
        /// 没有 BOM 版本的物料作树的根行
        /// </summary>
        public DataTable Getmaterial(string materialId)
        {
            // Same column set as Getbomversion, with zero ids and an empty version.
            return DbHelper.Query("select 0 as bomver_id, 0 as bombill_id, MATERIAL_ID as material_id, MATERIAL_NAME, '' as version from BOM_MATERIAL where MATERIAL_ID=@materialId", new { materialId });
        }

        /// <summary>
        /// 版本的组成，pplan_num 为本层需求数量（上层数量 × 组成数量）
        /// </summary>
        public DataTable Getbombill_1(string bomverId, int pplannum)
        {
            // Each line's need is the caller's quantity times single_num, cast to an integer. For
            // example, 10 of the parent with single_num 3 gives 30. Passing that result back in
            // for the child's version gives the next level's quantities.
            return DbHelper.Query("select b.bombill_id, b.material_id, m.MATERIAL_NAME, b.parent_id, v.version, cast(@pplannum*b.single_num as signed) as pplan_num from WIS_bombill b "
                + "join WIS_bomversion v on v.bomver_id=b.bomver_id left join BOM_MATERIAL m on m.MATERIAL_ID=b.material_id where b.bomver_id=@bomverId order by b.bombill_id", new { bomverId, pplannum });
        }
    }
}
