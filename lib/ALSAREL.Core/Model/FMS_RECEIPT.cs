/*
 * Receipt or payment entry against an order. PAY_TYPE 1 is a receipt on a sales order and 2 is a
 * payment on a purchase order.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 收付款记录 FMS_RECEIPT（PAY_TYPE 1 收款（销售单） 2 付款（采购单））
    /// </summary>
    public partial class FMS_RECEIPT
    {
        public string P_ID { get; set; }

        public string ORDER_ID { get; set; }

        public DateTime? PAY_DATE { get; set; }

        /// <summary>
        /// Amount of this one entry, kept apart from SUM_AMOUNT, the document total.
        /// </summary>
        public decimal? AMOUNT { get; set; }

        /// <summary>单据总金额</summary>
        public decimal? SUM_AMOUNT { get; set; }

        public int? PAY_TYPE { get; set; }

        public string REMARK { get; set; }

        public string CREATE_USER { get; set; }

        public DateTime? CREATE_DATE { get; set; }
    }
}
