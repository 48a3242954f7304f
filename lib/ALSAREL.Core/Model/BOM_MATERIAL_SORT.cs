/*
 * Holds one node of the material category tree, linked upward through PARENT_ID.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 物料分类 BOM_MATERIAL_SORT（根为 100000）
    /// </summary>
    public partial class BOM_MATERIAL_SORT
    {
        /// <summary>
        /// BOM_MATERIAL.MATERIAL_SORT refers to this id.
        /// </summary>
        public string SORT_ID { get; set; }

        public string PARENT_ID { get; set; }

        public string SORT_NAME { get; set; }

        public string SORT_DSCR { get; set; }

        /// <summary>
        /// 物料编码前缀
        /// </summary>
        public string SORT_CODE { get; set; }

        /// <summary>
        /// 分类编号
        /// </summary>
        public string sort_num { get; set; }

        public int? SEQ_NO { get; set; }

        public string REMARK { get; set; }
    }
}
