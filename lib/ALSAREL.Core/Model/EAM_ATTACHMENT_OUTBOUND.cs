/*
 * One spare-part issue from stock: which part, how many, when and to whom; SOURCE_ID and
 * OPERATE_TYPE together record whether it came from a demand or was added by hand.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 备件出库记录
    /// </summary>
    public class EAM_ATTACHMENT_OUTBOUND
    {
        public string P_ID { get; set; }

        /// <summary>来源（需求单号或“手动添加”）</summary>
        public string SOURCE_ID { get; set; }

        public string ATTACHMENT_ID { get; set; }

        public decimal? OUTBOUND_NUM { get; set; }

        public DateTime? OUTBOUND_DATE { get; set; }

        /// <summary>领用人</summary>
        public string PICK_PERSON { get; set; }

        public string REMARK { get; set; }

        /// <summary>1 按出库需求 2 手动添加</summary>
        public int? OPERATE_TYPE { get; set; }

        public string CREATE_USER { get; set; }

        public DateTime? CREATE_DATE { get; set; }
    }
}
