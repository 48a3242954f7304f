/*
 * Stores one named specification value of a material, ordered by SEQ_NO.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 物料规格 BOM_MATERIAL_SEPC
    /// </summary>
    public partial class BOM_MATERIAL_SEPC
    {
        public string P_ID { get; set; }

        public string MATERIAL_ID { get; set; }

        public string SPEC_ID { get; set; }

        public string SPEC_NAME { get; set; }

        public string SPEC_DSCR { get; set; }

        public int? SEQ_NO { get; set; }

        public string REMARK { get; set; }
    }
}
