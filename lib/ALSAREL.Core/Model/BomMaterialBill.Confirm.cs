/*
 * Adds confirmation columns to the partial BomMaterialBill class: descriptive text, inventory
 * status, a confirmation flag and stock figures summed from warehouse inventory.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 物料清单行：料单确认用到的描述、确认结果与库存
    /// </summary>
    public partial class BomMaterialBill
    {
        public string SPEC_DSCR { get; set; }

        public string TEXTURE_DSCR { get; set; }

        public string FIGURE_NUMBER { get; set; }

        public string UNIT { get; set; }

        public string REMARK { get; set; }

        /// <summary>
        /// Kept as a string, like the matching field on BomMaterialAppoint, so status values are
        /// compared as text.
        /// </summary>
        public string INVENTORY_STATUS { get; set; }

        public double? ATTACHMENT_NUM { get; set; }

        public double? PURCHASE_NUM { get; set; }

        /// <summary>
        /// 库存量（WMS_INVENTORY.AMOUNT 之和）
        /// </summary>
        public double? INVENTORY_NUM { get; set; }

        /// <summary>
        /// 已分配量（WMS_INVENTORY.DISTRIBUTE_NUM 之和）
        /// </summary>
        public double? DISTRIBUTE_NUM { get; set; }

        /// <summary>
        /// 1 已确认
        /// </summary>
        public decimal? BILL_CONFIRM_FLAG { get; set; }
    }
}
