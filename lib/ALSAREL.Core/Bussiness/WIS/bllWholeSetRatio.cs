/*
 * Supplies the queries for a BOM-based kitting (齐套) calculation. The top level of a material's
 * structure comes from an explicitly chosen version, and deeper levels come from each child's
 * default version. A third query gives a material's data with its in-stock quantity. The two
 * structure queries share one select prefix and return the same columns.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness.WIS
{
    /// <summary>
    /// 齐套率：按 BOM 展开需求（首层用所选版本，以下各层用各物料的默认版本）
    /// </summary>
    public class bllWholeSetRatio
    {
        /// <summary>
        /// Ends with a space so a where or join clause can be appended directly.
        /// </summary>
        private const string Children = "select b.material_id, b.single_num, m.MATERIAL_NAME, m.MATERIAL_RESOURCE_DSCR, m.MATERIAL_TYPE_DSCR, m.UNIT "
            + "from WIS_bombill b left join BOM_MATERIAL m on m.MATERIAL_ID=b.material_id ";

        /// <summary>
        /// 物料在所选版本中的组成
        /// </summary>
        public DataTable getFirstLevelBom(string materialId, int verid)
        {
            return DbHelper.Query(Children + "where b.bomver_id=@verid and b.parent_id=@materialId order by b.bombill_id", new { materialId, verid });
        }

        /// <summary>
        /// 物料在其默认版本中的组成
        /// </summary>
        public DataTable getOtherLevelBom(string materialId)
        {
            // A material with no version marked isdefault=1 yields an empty table.
            return DbHelper.Query(Children + "join WIS_bomversion v on v.bomver_id=b.bomver_id and v.isdefault=1 and v.material_id=@materialId "
                + "where b.parent_id=@materialId order by b.bombill_id", new { materialId });
        }

        /// <summary>
        /// 物料的资料及当前库存
        /// </summary>
        public DataTable getWholeTableBomInfo(string materialId)
        {
            // INVENTORY_NUM counts only rows with INSTOCK_FLAG=1, and is 0 rather than null when
            // there are none.
            return DbHelper.Query("select m.MATERIAL_ID, m.MATERIAL_NAME, m.SPEC_DSCR, m.MATERIAL_RESOURCE_DSCR, m.MATERIAL_TYPE_DSCR, m.UNIT, "
                + "(select ifnull(cast(sum(i.AMOUNT) as signed),0) from WMS_INVENTORY i where i.MATERIAL_ID=m.MATERIAL_ID and i.INSTOCK_FLAG=1) as INVENTORY_NUM "
                + "from BOM_MATERIAL m where m.MATERIAL_ID=@materialId", new { materialId });
        }
    }
}
