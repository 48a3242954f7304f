using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 维修费用 EAM_REPAIR_COST
    /// </summary>
    public class EAM_REPAIR_COST
    {
        /// <summary>
        /// 费用ID（GUID）
        /// </summary>
        public string COST_ID { get; set; }

        /// <summary>
        /// 维修ID
        /// </summary>
        public string REPAIR_ID { get; set; }

        /// <summary>
        /// 费用名称
        /// </summary>
        public string COST_NAME { get; set; }

        /// <summary>
        /// 金额
        /// </summary>
        public decimal? COST_NUM { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string REMARK { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CREATE_DATE { get; set; }

        /// <summary>
        /// 创建人（用户名）
        /// </summary>
        public string CREATE_USER { get; set; }
    }
}
