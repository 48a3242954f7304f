/*
 * Reads one material with lower-case column aliases and picks its default section: the subquery
 * prefers the highest DEFAULT_FLAG, then the lowest SEQ_NO, and takes one row, giving a null
 * section_id when the material has no section; an unknown material gives an empty table.
 */
using System.Data;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness.MMS
{
    public partial class bllManufacture
    {
        /// <summary>
        /// 物料信息及默认工段（material_name、spec_dscr、texture_dscr、section_id）
        /// </summary>
        public DataTable GetMaterialInfoById(string materialId)
        {
            return DbHelper.Query("select m.MATERIAL_ID as material_id, m.MATERIAL_NAME as material_name, m.SPEC_DSCR as spec_dscr, m.TEXTURE_DSCR as texture_dscr, "
                + "(select s.SECTION_ID from BOM_MATERIAL_SECTION s where s.MATERIAL_ID=m.MATERIAL_ID order by s.DEFAULT_FLAG desc, s.SEQ_NO limit 1) as section_id "
                + "from BOM_MATERIAL m where m.MATERIAL_ID=@ID", new { ID = materialId });
        }
    }
}
