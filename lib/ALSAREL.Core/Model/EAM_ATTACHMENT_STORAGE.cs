/*
 * One spare-part receipt into stock, recording part, quantity, date, receiving user and purchase
 * price, with SOURCE_ID naming the purchase list or a manual entry.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 备件入库记录
    /// </summary>
    public class EAM_ATTACHMENT_STORAGE
    {
        public string P_ID { get; set; }

        /// <summary>来源（采购清单号或“手动添加”）</summary>
        public string SOURCE_ID { get; set; }

        public string ATTACHMENT_ID { get; set; }

        public decimal? STORAGE_NUM { get; set; }

        public DateTime? STORAGE_DATE { get; set; }

        /// <summary>
        /// Kept apart from CREATE_USER, so the person who received the stock need not be the one
        /// who entered the record.
        /// </summary>
        public string STORAGE_USER { get; set; }

        public decimal? PURCHASE_PRICE { get; set; }

        public string REMARK { get; set; }

        public string CREATE_USER { get; set; }

        public DateTime? CREATE_DATE { get; set; }
    }
}
