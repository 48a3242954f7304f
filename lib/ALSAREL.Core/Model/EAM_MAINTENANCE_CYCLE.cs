using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 设备保养周期 EAM_MAINTENANCE_CYCLE（每台设备一行，P_ID 为设备ID）
    /// </summary>
    public class EAM_MAINTENANCE_CYCLE
    {
        /// <summary>
        /// 设备ID（EAM_DEVICE_INFO.P_ID）
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 保养周期（天）
        /// </summary>
        public decimal? MAINTENANCE_CYCLE { get; set; }

        /// <summary>
        /// 每次保养天数
        /// </summary>
        public decimal? MAINTENANCE_DAYS { get; set; }

        /// <summary>
        /// 上次保养开始日期
        /// </summary>
        public DateTime? LAST_START { get; set; }

        /// <summary>
        /// 上次保养结束日期
        /// </summary>
        public DateTime? LAST_END { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string REMARK { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? MODIFY_DATE { get; set; }

        /// <summary>
        /// 修改人（用户ID）
        /// </summary>
        public string MODIFY_USER { get; set; }
    }
}
