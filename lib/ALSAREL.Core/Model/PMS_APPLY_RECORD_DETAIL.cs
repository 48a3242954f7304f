/*
 * Line of a purchase application, tied to its header by APPLY_ID. Quantity and creation date are
 * non-nullable, so unset ones read as 0 and DateTime.MinValue.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 采购申请明细 PMS_APPLY_RECORD_DETAIL
    /// </summary>
    public class PMS_APPLY_RECORD_DETAIL
    {
        public string P_ID { get; set; }
        public string APPLY_ID { get; set; }
        public string MATERIAL_ID { get; set; }
        public string MATERIAL_NAME { get; set; }
        public string SPEC_DSCR { get; set; }
        public string TEXTURE_DSCR { get; set; }
        public double MATERIAL_NUM { get; set; }
        /// <summary>
        /// SEQ_NO is the only nullable value field here.
        /// </summary>
        public int? SEQ_NO { get; set; }
        public string REMARK { get; set; }
        public string CREATE_USER { get; set; }
        public DateTime CREATE_DATE { get; set; }
    }
}
