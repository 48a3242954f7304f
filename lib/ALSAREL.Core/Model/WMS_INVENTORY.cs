/*
 * Stock row per material holding on-hand and reserved quantities. Both quantities are nullable
 * doubles, so an unset value is null, and nothing here keeps DISTRIBUTE_NUM within INVENTORY_NUM.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 库存 WMS_INVENTORY
    /// </summary>
    public partial class WMS_INVENTORY
    {
        public string P_ID { get; set; }

        public string MATERIAL_ID { get; set; }

        public string MATERIAL_NAME { get; set; }

        public string SPEC_DSCR { get; set; }

        /// <summary>
        /// MATERIAL_LENGTH is a string, not a number.
        /// </summary>
        public string MATERIAL_LENGTH { get; set; }

        /// <summary>
        /// 库存量（AMOUNT）
        /// </summary>
        public double? INVENTORY_NUM { get; set; }

        /// <summary>
        /// 已分配（预约）量
        /// </summary>
        public double? DISTRIBUTE_NUM { get; set; }

        public string REMARK { get; set; }
    }
}
