using System;

namespace ALSAREL.Core.Model.EAMS
{
    /// <summary>
    /// 检验计划 EAM_INSPECT_PLAN（每月一份）
    /// </summary>
    public class EAM_INSPECT_PLAN
    {
        /// <summary>
        /// 计划ID（GUID）
        /// </summary>
        public string PLAN_ID { get; set; }

        /// <summary>
        /// 计划月份（当月1日）
        /// </summary>
        public DateTime MONTH { get; set; }

        /// <summary>
        /// 类别：1 特种设备 2 计量设备 3 计量器具
        /// </summary>
        public string SORT_ID { get; set; }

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
