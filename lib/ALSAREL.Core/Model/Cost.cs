/*
 * Cost breakdown for one order line, combining order, customer and material identifiers with five
 * cost components.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 订单成本（每个订单行一条）：原材料费 WLF、人工费 RGF、运费 YF、管理费 GLF、损耗费 SHF
    /// </summary>
    public class Cost
    {
        /// <summary>
        /// 订单行ID
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// Several lines can share one ORDER_ID; DistinctFlag marks the line that stands for the
        /// whole order.
        /// </summary>
        public string ORDER_ID { get; set; }

        public string BATCH_CODE { get; set; }

        public string CUSTOMER { get; set; }

        public string PROJECT_NAME { get; set; }

        public string MATERIAL_ID { get; set; }

        public string MATERIAL_NAME { get; set; }

        public decimal? MATERIAL_NUM { get; set; }

        public DateTime? CREATE_DATE { get; set; }

        /// <summary>
        /// WLF, GLF and SHF are non-nullable and default to zero, while RGF and YF are nullable, so
        /// totals must handle null in those two separately.
        /// </summary>
        public decimal WLF { get; set; }

        public decimal? RGF { get; set; }

        public decimal? YF { get; set; }

        public decimal GLF { get; set; }

        public decimal SHF { get; set; }

        /// <summary>
        /// 订单的第一行为 1
        /// </summary>
        public int DistinctFlag { get; set; }
    }
}
