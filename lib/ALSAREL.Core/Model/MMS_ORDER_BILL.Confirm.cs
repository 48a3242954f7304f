using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 订单物料清单行：料单确认结果
    /// </summary>
    public partial class MMS_ORDER_BILL
    {
        /// <summary>
        /// 1 库存满足 0 需采购
        /// </summary>
        public string INVENTORY_STATUS { get; set; }

        public double? PURCHASE_NUM { get; set; }

        /// <summary>
        /// 1 已确认
        /// </summary>
        public decimal? BILL_CONFIRM_FLAG { get; set; }

        public double? ATTACHMENT_NUM { get; set; }

        public decimal? HEIRARCHY_TYPE { get; set; }
    }
}
