/*
 * Master record for one spare part: its identity, type, spec and texture, linked asset code, stock
 * figures (current inventory, quota and minimum), an ordering number and creation audit.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 备件
    /// </summary>
    public class EAM_ATTACHMENT_INFO
    {
        /// <summary>备件ID</summary>
        public string ATTACHMENT_ID { get; set; }

        /// <summary>备件编号</summary>
        public string ATTACHMENT_NO { get; set; }

        /// <summary>备件名</summary>
        public string ATTACHMENT_NAME { get; set; }

        /// <summary>备件类型</summary>
        public string ATTACHMENT_TYPE { get; set; }

        /// <summary>规格</summary>
        public string SPEC { get; set; }

        /// <summary>当前库存</summary>
        public decimal? INVENTORY { get; set; }

        /// <summary>配额</summary>
        public decimal? QUOTA { get; set; }

        /// <summary>最小库存</summary>
        public decimal? MIN_INVENTORY { get; set; }

        /// <summary>顺序</summary>
        public int? SEQ_NO { get; set; }

        /// <summary>材质</summary>
        public string TEXTURE { get; set; }

        /// <summary>资产编码</summary>
        public string ASSET_ID { get; set; }

        /// <summary>
        /// Only creation is recorded; the class has no modify user or modify date.
        /// </summary>
        public DateTime? CREATE_DATE { get; set; }

        public string CREATE_USER { get; set; }
    }
}
