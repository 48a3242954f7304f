/*
 * One attribute that belongs to a material sort, identified by ATTRI_ID and ordered within its
 * sort by the nullable SEQ_NO.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 分类的属性 BOM_SORT_ATTRI（ATTRI_ID 以 $ 开头的不参与编码）
    /// </summary>
    public partial class BOM_SORT_ATTRI
    {
        public string ATTRI_ID { get; set; }

        public string SORT_ID { get; set; }

        public string ATTRI_NAME { get; set; }

        public string ATTRI_DSCR { get; set; }

        public int? SEQ_NO { get; set; }

        public string REMARK { get; set; }
    }
}
