/*
 * Invoice row for FMS_INVOICE with no behaviour. INVOICE_TYPE uses the 1/2/3 coding in the class
 * summary.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 发票 FMS_INVOICE（INVOICE_TYPE 1 内贸 2 外贸 3 售后）
    /// </summary>
    public partial class FMS_INVOICE
    {
        public string P_ID { get; set; }

        /// <summary>发票号</summary>
        public string INVOICE_ID { get; set; }

        public string ORDER_ID { get; set; }

        /// <summary>
        /// This is nullable, so null means no type is set, and 0 is not one of the listed codes.
        /// </summary>
        public int? INVOICE_TYPE { get; set; }

        public DateTime? INVOICE_DATE { get; set; }

        public decimal? INVOICE_AMOUNT { get; set; }

        public string CUSTOMER { get; set; }

        public string REMARK { get; set; }

        public string CREATE_USER { get; set; }

        public DateTime? CREATE_DATE { get; set; }
    }
}
