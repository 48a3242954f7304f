/*
 * Holds one line of a bill of materials. PARENT_ID links each line to its parent, forming a tree
 * whose root lines leave PARENT_ID empty.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 物料结构（BOM）行 BOM_MATERIAL_BILL
    /// </summary>
    public partial class BOM_MATERIAL_BILL
    {
        public string P_ID { get; set; }

        /// <summary>
        /// 上级物料编号（根行为空）
        /// </summary>
        public string PARENT_ID { get; set; }

        public string MATERIAL_ID { get; set; }

        public string HEIRARCHY_TYPE { get; set; }

        public string FIGURE_NUMBER { get; set; }

        /// <summary>
        /// A nullable quantity, so an unset count stays null rather than 0.
        /// </summary>
        public double? MATERIAL_NUM { get; set; }

        public double? ATTACHMENT_NUM { get; set; }

        /// <summary>
        /// 1 使用中
        /// </summary>
        public int? ACTIVE_FLAG { get; set; }

        public int? SEQ_NO { get; set; }

        public string REMARK { get; set; }

        public string CREATE_USER { get; set; }

        public DateTime? CREATE_DATE { get; set; }

        public string MODIFY_USER { get; set; }

        public DateTime? MODIFY_DATE { get; set; }
    }
}
