/*
 * Analysis item definition with a unit of measure, holding plain data only.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 分析项
    /// </summary>
    public partial class QMS_ITEM
    {
        public string P_ID { get; set; }

        public string ITEM_ID { get; set; }

        public string ITEM_NAME { get; set; }

        /// <summary>
        /// TYPE is a nullable int whose codes are not defined here.
        /// </summary>
        public int? TYPE { get; set; }

        public string UNIT { get; set; }

        public string REMARK { get; set; }

        public string CREATE_USER { get; set; }

        /// <summary>
        /// CREATE_DATE is nullable, so an unset row holds null.
        /// </summary>
        public DateTime? CREATE_DATE { get; set; }
    }
}
