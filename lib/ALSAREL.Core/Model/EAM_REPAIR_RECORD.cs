using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 设备维修记录 EAM_REPAIR_RECORD
    /// </summary>
    public class EAM_REPAIR_RECORD
    {
        /// <summary>
        /// 维修ID（GUID）
        /// </summary>
        public string REPAIR_ID { get; set; }

        /// <summary>
        /// 设备编号
        /// </summary>
        public string DEVICE_ID { get; set; }

        /// <summary>
        /// 设备名称
        /// </summary>
        public string DEVICE_NAME { get; set; }

        /// <summary>
        /// 维修内容
        /// </summary>
        public string REPAIR_CONTENT { get; set; }

        /// <summary>
        /// 维修开始时间
        /// </summary>
        public DateTime? REPAIR_START { get; set; }

        /// <summary>
        /// 维修结束时间
        /// </summary>
        public DateTime? REPAIR_END { get; set; }

        /// <summary>
        /// 维修人
        /// </summary>
        public string REPAIR_PERSON { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string REMARK { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CREATE_DATE { get; set; }

        /// <summary>
        /// 创建人（用户ID）
        /// </summary>
        public string CREATE_USER { get; set; }
    }
}
