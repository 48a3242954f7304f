/*
 * Header of a spare-part purchase list, keyed by P_ID and carrying the list number that demand
 * details refer to through their PURCHASE_NO.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 备件采购清单（表 EAM_PURCHASE_LIST）
    /// </summary>
    public class EAM_ATTACHMENT_LIST
    {
        public string P_ID { get; set; }

        public string PURCHASE_NO { get; set; }

        public string REMARK { get; set; }

        /// <summary>0 已撤销 1 待入库 2 已入库</summary>
        public decimal? STATUS { get; set; }

        public string CREATE_USER { get; set; }

        public DateTime? CREATE_DATE { get; set; }
    }
}
