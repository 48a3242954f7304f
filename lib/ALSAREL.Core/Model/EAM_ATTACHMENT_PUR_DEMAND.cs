/*
 * Header of a spare-part purchase demand; its expected-arrival and creation dates are
 * non-nullable, so an unset value is DateTime.MinValue rather than null.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 备件采购需求
    /// </summary>
    public class EAM_ATTACHMENT_PUR_DEMAND
    {
        public string DEMAND_ID { get; set; }

        public string DEMAND_DSCR { get; set; }

        /// <summary>期望到货日期</summary>
        public DateTime EXPECT_DATE { get; set; }

        public string REMARK { get; set; }

        public string CREATE_USER { get; set; }

        public DateTime CREATE_DATE { get; set; }
    }
}
