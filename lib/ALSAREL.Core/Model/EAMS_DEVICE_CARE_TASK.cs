using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 设备保养任务 EAMS_DEVICE_CARE_TASK
    /// </summary>
    public class EAMS_DEVICE_CARE_TASK
    {
        /// <summary>主键</summary>
        public string GUID_ID { get; set; }

        /// <summary>设备编码</summary>
        public string DEVICE_NO { get; set; }

        /// <summary>设备名称</summary>
        public string DEVICE_NAME { get; set; }

        /// <summary>设备类型</summary>
        public string DEVICE_TYPE { get; set; }

        /// <summary>保养类型</summary>
        public string DEVICE_CARE_TYPE { get; set; }

        /// <summary>保养周期（天）</summary>
        public string DEVICE_CARE_CYCLE { get; set; }

        /// <summary>上次保养日期</summary>
        public DateTime? LAST_DATE { get; set; }

        /// <summary>下次保养日期</summary>
        public DateTime? NEXT_DATE { get; set; }

        /// <summary>提前提醒（天）</summary>
        public string WARN_DATE { get; set; }

        /// <summary>启用（1）</summary>
        public string ENABLE { get; set; }
    }
}
