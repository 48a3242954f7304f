using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 封条与阻燃阀放电记录 EAM_SEALUP_DISCHARGE
    /// </summary>
    public class EAM_SEALUP_DISCHARGE
    {
        /// <summary>
        /// 主键（GUID）
        /// </summary>
        public string DISCHARGE_ID { get; set; }

        /// <summary>
        /// 封条ID
        /// </summary>
        public string SEAL_ID { get; set; }

        /// <summary>
        /// 放电时间
        /// </summary>
        public DateTime TIME { get; set; }

        /// <summary>
        /// 放电位置
        /// </summary>
        public string POSITION { get; set; }

        /// <summary>
        /// 次数
        /// </summary>
        public decimal NUM { get; set; }

        /// <summary>
        /// 情况
        /// </summary>
        public string SITUATION { get; set; }

        /// <summary>
        /// 结果
        /// </summary>
        public string RESULTS { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string REMARK { get; set; }

        /// <summary>
        /// 设备ID
        /// </summary>
        public string DEVICE_PID { get; set; }

        /// <summary>
        /// 检查人
        /// </summary>
        public string CHECK_PERSON { get; set; }

        /// <summary>
        /// 责任人
        /// </summary>
        public string RESPONSE_PERSON { get; set; }

        /// <summary>
        /// 记录人
        /// </summary>
        public string RECORD_PERSON { get; set; }

        /// <summary>
        /// 记录时间
        /// </summary>
        public DateTime RECORD_TIME { get; set; }
    }
}
