/*
 * Flat projection of a material's descriptive columns together with its warehouse name; it has no
 * audit fields, and MATERIAL_ID is its only identifier.
 */
namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 物料及其默认仓库
    /// </summary>
    public class BomMaterialWithWarehouse
    {
        public string MATERIAL_ID { get; set; }

        public string MATERIAL_NAME { get; set; }

        public string MATERIAL_DSCR { get; set; }

        public string TEXTURE_DSCR { get; set; }

        public string SPEC_DSCR { get; set; }

        public string MATERIAL_RESOURCE_DSCR { get; set; }

        public string MATERIAL_TYPE_DSCR { get; set; }

        public string UNIT { get; set; }

        public string Warehouse_name { get; set; }
    }
}
