/*
 * Material queries for production reporting: one material with its stock, its BOM versions via
 * bllBomVersin, every BOM version row with stock, materials of one type, and self-made materials.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 物料业务类：生产报工用到的查询
    /// </summary>
    public partial class bllMaterial
    {
        /// <summary>
        /// 一个物料的资料及当前库存（INVENTORY_NUM）
        /// </summary>
        public DataTable GetMaterial1(string id)
        {
            // Stock is the sum of AMOUNT over rows with INSTOCK_FLAG=1, cast to an integer. With
            // no such rows, INVENTORY_NUM is null here.
            return DbHelper.Query("select m.*, (select cast(sum(i.AMOUNT) as signed) from WMS_INVENTORY i where i.MATERIAL_ID=m.MATERIAL_ID and i.INSTOCK_FLAG=1) as INVENTORY_NUM "
                + "from BOM_MATERIAL m where m.MATERIAL_ID=@id", new { id });
        }

        /// <summary>
        /// 物料的 BOM 与工艺版本
        /// </summary>
        public DataTable GetMaterialList(string materialId)
        {
            return new bllBomVersin().GetVWisBomversion(materialId);
        }

        /// <summary>
        /// 有 BOM 版本的物料，每个版本一行（含当前库存）
        /// </summary>
        public DataTable GetBomMaterialversionList()
        {
            // Inner join: materials without versions are left out, and a material with several
            // versions appears once per version. ifnull makes stock 0 rather than null.
            return DbHelper.Query("select m.MATERIAL_ID, m.MATERIAL_NAME, m.SPEC_DSCR, m.MATERIAL_TYPE_DSCR, m.MATERIAL_SORT_DSCR, m.MATERIAL_RESOURCE_DSCR, v.bomver_id, v.version, "
                + "(select ifnull(cast(sum(i.AMOUNT) as signed),0) from WMS_INVENTORY i where i.MATERIAL_ID=m.MATERIAL_ID and i.INSTOCK_FLAG=1) as INVENTORY_NUM "
                + "from WIS_bomversion v join BOM_MATERIAL m on m.MATERIAL_ID=v.material_id order by m.MATERIAL_ID, v.version");
        }

        /// <summary>
        /// 某类型（MATERIAL_TYPE）的物料
        /// </summary>
        public DataTable GetMaterialListbytype(string type)
        {
            return DbHelper.Query("select * from BOM_MATERIAL where MATERIAL_TYPE=@type order by MATERIAL_ID", new { type });
        }

        /// <summary>
        /// 自制物料
        /// </summary>
        public List<BOM_MATERIAL> GetSelfmadeMateID()
        {
            // Selection relies on the description text '自制' in MATERIAL_RESOURCE_DSCR, not on a
            // code column.
            return DbHelper.ToList<BOM_MATERIAL>(DbHelper.Query("select * from BOM_MATERIAL where MATERIAL_RESOURCE_DSCR='自制' order by MATERIAL_ID"));
        }
    }
}
