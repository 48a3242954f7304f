using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 投标费用 MKM_BIDING（每个订单一条）
    /// </summary>
    public class MKM_BIDING
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string ORDER_ID { get; set; }

        /// <summary>
        /// 标书费
        /// </summary>
        public decimal DOCUMENT_COST { get; set; }

        /// <summary>
        /// 投标保证金
        /// </summary>
        public decimal BID_BOND { get; set; }

        /// <summary>
        /// 中标服务费
        /// </summary>
        public decimal SERVICE_CHARGE { get; set; }

        /// <summary>
        /// 保证金退还日期
        /// </summary>
        public DateTime BOND_RETURN_DATE { get; set; }

        /// <summary>
        /// 发票接收日期
        /// </summary>
        public DateTime INVOICE_ACCEPT_DATE { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string REMARK { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string CREATE_USER { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CREATE_DATE { get; set; }
    }
}
