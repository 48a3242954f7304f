using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 属性值 BOM_SORT_ATTRI_VALUE（SORT_ID 为空 = 适用于所有分类）
    /// </summary>
    public partial class BOM_SORT_ATTRI_VALUE
    {
        public string VALUE_ID { get; set; }

        public string ATTRI_ID { get; set; }

        public string SORT_ID { get; set; }

        /// <summary>
        /// 编码
        /// </summary>
        public string VALUE_NAME { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string VALUE_DSCR { get; set; }

        public decimal? SEQ_NO { get; set; }

        public string REMARK { get; set; }
    }
}
