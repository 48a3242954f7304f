/*
 * One requested spare part within a purchase demand, with the device tag it is for and the
 * quantity asked.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 备件采购需求明细
    /// </summary>
    public class EAM_ATTACHMENT_PUR_DETAIL
    {
        public string P_ID { get; set; }

        /// <summary>
        /// DEMAND_ID links to the demand header; once STATUS becomes 1, PURCHASE_NO names the
        /// purchase list that holds this line.
        /// </summary>
        public string DEMAND_ID { get; set; }

        public string ATTACHMENT_ID { get; set; }

        /// <summary>设备位号</summary>
        public string DEVICE_TAG { get; set; }

        public decimal? DEMAND_NUM { get; set; }

        /// <summary>0 待采购 1 已列入采购清单</summary>
        public decimal? STATUS { get; set; }

        /// <summary>所在采购清单号</summary>
        public string PURCHASE_NO { get; set; }

        public string CREATE_USER { get; set; }

        public DateTime? CREATE_DATE { get; set; }
    }
}
