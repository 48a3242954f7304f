/*
 * Links a material to a section, with SEQ_NO for ordering and DEFAULT_FLAG marking the default.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 物料的工段 BOM_MATERIAL_SECTION（SECTION_ID 也可为工序ID）
    /// </summary>
    public partial class BOM_MATERIAL_SECTION
    {
        public string P_ID { get; set; }

        public string MATERIAL_ID { get; set; }

        public string SECTION_ID { get; set; }

        public int? SEQ_NO { get; set; }

        /// <summary>
        /// 1 默认工段
        /// </summary>
        public int? DEFAULT_FLAG { get; set; }
    }
}
