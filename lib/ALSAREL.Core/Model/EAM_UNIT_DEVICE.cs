using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 机组设备 EAM_UNIT_DEVICE
    /// </summary>
    public class EAM_UNIT_DEVICE
    {
        /// <summary>
        /// 主键（GUID）
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 机组编码
        /// </summary>
        public string UNIT_ID { get; set; }

        /// <summary>
        /// 设备ID（EAM_DEVICE_INFO.P_ID）
        /// </summary>
        public string DEVICE_ID { get; set; }
    }
}
