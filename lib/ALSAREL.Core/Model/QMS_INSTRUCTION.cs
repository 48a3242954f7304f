/*
 * Inspection instruction row naming a material, an order and the process used as the inspection
 * item. It carries a status whose 0 means not yet inspected.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 检验指令 QMS_INSTRUCTION
    /// </summary>
    public partial class QMS_INSTRUCTION
    {
        public string P_ID { get; set; }

        /// <summary>
        /// 检验项（工序ID）
        /// </summary>
        public string ITEM_ID { get; set; }

        public string MATERIAL_ID { get; set; }

        public string MATERIAL_NAME { get; set; }

        /// <summary>
        /// MATERIAL_NUM and TEST_NUM are nullable doubles, while ORDER_TYPE, SEQ_NO and STATUS are
        /// nullable decimals, so codes such as 2 or 0 are compared as decimals.
        /// </summary>
        public double? MATERIAL_NUM { get; set; }

        public string ORDER_ID { get; set; }

        /// <summary>
        /// 2 生产检验
        /// </summary>
        public decimal? ORDER_TYPE { get; set; }

        /// <summary>
        /// SEQ_NO is nullable, so rows without it have no defined order.
        /// </summary>
        public decimal? SEQ_NO { get; set; }

        /// <summary>
        /// 0 未检验
        /// </summary>
        public decimal? STATUS { get; set; }

        /// <summary>
        /// Nothing here keeps TEST_NUM at or below MATERIAL_NUM.
        /// </summary>
        public double? TEST_NUM { get; set; }

        public string TEXTURE_DSCR { get; set; }

        public string SPEC_DSCR { get; set; }

        /// <summary>
        /// CREATE_DATE is non-nullable, so an unset row holds DateTime.MinValue.
        /// </summary>
        public DateTime CREATE_DATE { get; set; }

        public string CREATE_USER { get; set; }
    }
}
