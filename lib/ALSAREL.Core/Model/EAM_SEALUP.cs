using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 封条与阻燃阀 EAM_SEALUP
    /// </summary>
    public class EAM_SEALUP
    {
        /// <summary>
        /// 主键（GUID）
        /// </summary>
        public string SEAL_ID { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string SEAL_NAME { get; set; }

        /// <summary>
        /// 类型：1 封条 2 阻燃阀
        /// </summary>
        public string SEAL_TYPE { get; set; }

        /// <summary>
        /// 安装时间
        /// </summary>
        public DateTime CREATE_TIME { get; set; }

        /// <summary>
        /// 位置
        /// </summary>
        public string SEAL_POSITION { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string REMARK { get; set; }

        /// <summary>
        /// 设备ID（EAM_DEVICE_INFO.P_ID）
        /// </summary>
        public string DEVICE_PID { get; set; }
    }
}
