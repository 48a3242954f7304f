using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 保养计划 EAM_MAINTENANCE_PLAN
    /// </summary>
    public class EAM_MAINTENANCE_PLAN
    {
        /// <summary>
        /// 计划ID（GUID）
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 计划名称
        /// </summary>
        public string PLAN_NAME { get; set; }

        /// <summary>
        /// 部门
        /// </summary>
        public string DEPT_ID { get; set; }

        /// <summary>
        /// 部门名称
        /// </summary>
        public string DEPT_NAME { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CREATE_DATE { get; set; }

        /// <summary>
        /// 创建人（用户ID）
        /// </summary>
        public string CREATE_USER { get; set; }
    }
}
