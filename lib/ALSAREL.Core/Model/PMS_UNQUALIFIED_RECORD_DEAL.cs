/*
 * Holds one arrival-inspection nonconformance row for a purchase order as a plain property bag
 * with no behavior, so callers set and read every field.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 采购到货不合格处理（STATUS "0" 未处理）
    /// </summary>
    public partial class PMS_UNQUALIFIED_RECORD_DEAL
    {
        public string P_ID { get; set; }

        public string ORDER_ID { get; set; }

        public string ITEM_ID { get; set; }

        public string MATERIAL_ID { get; set; }

        public string MATERIAL_NAME { get; set; }

        public string SPEC_DSCR { get; set; }

        public string TEXTURE_DSCR { get; set; }

        /// <summary>
        /// ORDER_NUM, TEST_NUM and UNQUALIFIED_NUM are nullable ints, so a missing count is null
        /// rather than zero and sums need a default.
        /// </summary>
        public int? ORDER_NUM { get; set; }

        public int? TEST_NUM { get; set; }

        public int? UNQUALIFIED_NUM { get; set; }

        public string UNQUALIFIED_REASON { get; set; }

        public int? SEQ_NO { get; set; }

        /// <summary>
        /// STATUS is a string, so the unhandled state is the text "0" and must be compared as a
        /// string, not a number.
        /// </summary>
        public string STATUS { get; set; }

        public string CREATE_USER { get; set; }

        public DateTime? CREATE_DATE { get; set; }
    }
}
