using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 保养计划明细 EAM_MAINTENANCE_DETAIL（计划中的设备）
    /// </summary>
    public class EAM_MAINTENANCE_DETAIL
    {
        /// <summary>
        /// 主键（GUID）
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 计划ID
        /// </summary>
        public string PLAN_ID { get; set; }

        /// <summary>
        /// 设备ID
        /// </summary>
        public string DEVICE_ID { get; set; }

        /// <summary>
        /// 设备编号
        /// </summary>
        public string DEVICE_NO { get; set; }

        /// <summary>
        /// 设备名称
        /// </summary>
        public string DEVICE_NAME { get; set; }

        /// <summary>
        /// 计划保养开始日期
        /// </summary>
        public DateTime? PLAN_START { get; set; }

        /// <summary>
        /// 计划保养结束日期
        /// </summary>
        public DateTime? PLAN_END { get; set; }

        /// <summary>
        /// 上次保养开始日期
        /// </summary>
        public DateTime? LAST_START { get; set; }

        /// <summary>
        /// 上次保养结束日期
        /// </summary>
        public DateTime? LAST_END { get; set; }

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
