/*
 * Outbound detail row recording quantities, date and people. llm_id ties it to a
 * WMS_ApplyMaterialList line, so issued amounts can be traced back to a requisition.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 出库明细（WMS_OUTBOUND）：ORDER_ID 为出库单号
    /// </summary>
    public class WMS_OUTBOUND
    {
        public string P_ID { get; set; }

        public string ORDER_ID { get; set; }

        public int ck_id { get; set; }

        public string MATERIAL_ID { get; set; }

        public string MATERIAL_NAME { get; set; }

        /// <summary>
        /// OUTBOUND_NUM and APPOINT_NUM are separate doubles, and nothing here keeps one within the
        /// other.
        /// </summary>
        public double OUTBOUND_NUM { get; set; }

        public double APPOINT_NUM { get; set; }

        public DateTime OUTBOUND_DATE { get; set; }

        public string OUTBOUND_USER { get; set; }

        /// <summary>领料申请明细（WMS_ApplyMaterialList.Guid）</summary>
        public string llm_id { get; set; }

        public string create_user_id { get; set; }

        public string create_user_name { get; set; }

        public string parent_GUID { get; set; }

        /// <summary>
        /// ROWID is a System.Guid, while P_ID, parent_GUID and llm_id are strings, so the two id
        /// styles are not directly comparable.
        /// </summary>
        public Guid ROWID { get; set; }
    }
}
