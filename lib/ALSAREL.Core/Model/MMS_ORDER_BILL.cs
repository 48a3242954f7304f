/*
 * One line of an order line's design bill of materials. PARENT_ID and PARENT_MATERIAL_ID place it
 * under a parent line, which forms a tree.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 订单行的物料清单（设计BOM）行 MMS_ORDER_BILL
    /// </summary>
    public partial class MMS_ORDER_BILL
    {
        public string P_ID { get; set; }

        public string ORDER_ID { get; set; }

        public string PARENT_ID { get; set; }

        public string PARENT_MATERIAL_ID { get; set; }

        public string MATERIAL_ID { get; set; }

        public string MATERIAL_NAME { get; set; }

        public string SPEC_DSCR { get; set; }

        public string TEXTURE_DSCR { get; set; }

        public string UNIT { get; set; }

        public string REMARK { get; set; }

        public string FIGURE_NUMBER { get; set; }

        /// <summary>
        /// 选项的选择（_2MaterialAttri）
        /// </summary>
        public string SELECT_JSON { get; set; }

        /// <summary>
        /// Nullable double, so a line may have no quantity at all.
        /// </summary>
        public double? MATERIAL_NUM { get; set; }

        /// <summary>
        /// ACTIVE_FLAG, NEW_FLAG and INSTOCK_FLAG are nullable decimals, so each can be null, 0 or
        /// another number, and checks must allow for all three.
        /// </summary>
        public decimal? ACTIVE_FLAG { get; set; }

        public decimal? NEW_FLAG { get; set; }

        public decimal? INSTOCK_FLAG { get; set; }

        /// <summary>
        /// Nullable, so lines without SEQ_NO have no defined order.
        /// </summary>
        public decimal? SEQ_NO { get; set; }
    }
}
