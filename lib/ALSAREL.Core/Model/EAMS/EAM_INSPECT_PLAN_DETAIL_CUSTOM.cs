using System;

namespace ALSAREL.Core.Model.EAMS
{
    /// <summary>
    /// 检验计划明细（含检验记录的录入项）
    /// </summary>
    public class EAM_INSPECT_PLAN_DETAIL_CUSTOM : EAM_INSPECT_PLAN_DETAIL
    {
        /// <summary>
        /// 新检验记录ID
        /// </summary>
        public string RECORD_ID { get; set; }

        /// <summary>
        /// 有效期至
        /// </summary>
        public DateTime? VALIDITY_DATE { get; set; }

        /// <summary>
        /// 证书编号
        /// </summary>
        public string CERTIFICATE_CODING { get; set; }

        /// <summary>
        /// 证书名称
        /// </summary>
        public string CERTIFICATE_NAME { get; set; }
    }
}
