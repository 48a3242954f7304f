/*
 * Cost item node in a tree. PARENT_ID points to the parent cost item, and for a top-level item it
 * holds a material ID instead.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 成本项 FMS_PRICE_ITEM（PARENT_ID 为上级成本项，顶级为物料ID）
    /// </summary>
    public partial class FMS_PRICE_ITEM
    {
        public string ITEM_ID { get; set; }

        public string ITEM_NAME { get; set; }

        public string PARENT_ID { get; set; }

        public string MATERIAL_ID { get; set; }

        public string CREATE_USER { get; set; }

        public DateTime? CREATE_DATE { get; set; }
    }
}
