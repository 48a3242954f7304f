using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 订单行物料需求数量 MMS_ORDER_BILL_NUM（料单报表打印前重算）
    /// </summary>
    public partial class MMS_ORDER_BILL_NUM
    {
        /// <summary>
        /// 清单行ID（MMS_ORDER_BILL.P_ID）
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 订单行ID
        /// </summary>
        public string ORDER_ID { get; set; }

        /// <summary>
        /// 需求总数量（每件用量 × 订购数量）
        /// </summary>
        public double? AMOUNT { get; set; }
    }
}
