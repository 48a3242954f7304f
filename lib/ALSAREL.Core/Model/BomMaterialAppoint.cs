/*
 * One row of a material-bill confirmation, tied to a batch and an order, that pairs material
 * description fields with quantity figures: demand, distributed, in stock, attachment and purchase
 * amounts.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 料单确认的一行：物料需求、库存与采购量
    /// </summary>
    public partial class BomMaterialAppoint
    {
        public string P_ID { get; set; }

        public string BATCH_CODE { get; set; }

        public string ORDER_ID { get; set; }

        public string MATERIAL_ID { get; set; }

        public string MATERIAL_NAME { get; set; }

        public string UNIT { get; set; }

        public string SPEC_DSCR { get; set; }

        public string TEXTURE_DSCR { get; set; }

        public string FIGURE_NUMBER { get; set; }

        public string REMARK { get; set; }

        /// <summary>
        /// 1 库存满足 0 需采购
        /// </summary>
        public string INVENTORY_STATUS { get; set; }

        /// <summary>
        /// 需求总数量
        /// </summary>
        public double? MATERIAL_NUM { get; set; }

        /// <summary>
        /// All quantities are nullable doubles, so a missing figure is distinct from zero, and
        /// anything that sums them must decide how to treat null.
        /// </summary>
        public double? DISTRIBUTE_NUM { get; set; }

        public double? INVENTORY_NUM { get; set; }

        public double? ATTACHMENT_NUM { get; set; }

        public double? PURCHASE_NUM { get; set; }

        /// <summary>
        /// The confirmation flag is a nullable decimal, unlike INVENTORY_STATUS above, which holds
        /// its flag as a string.
        /// </summary>
        public decimal? BILL_CONFIRM_FLAG { get; set; }
    }
}
