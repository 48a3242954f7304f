using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 设备保养计划 EAMS_DEVICE_CARE_PLAN（两次保养日期之差为保养周期）
    /// </summary>
    public class EAMS_DEVICE_CARE_PLAN
    {
        /// <summary>主键</summary>
        public string GUID_ID { get; set; }

        /// <summary>设备编码</summary>
        public string DEVICE_NO { get; set; }

        /// <summary>设备名称</summary>
        public string DEVICE_NAME { get; set; }

        /// <summary>保养类型</summary>
        public string CARE_TYPE { get; set; }

        /// <summary>上次保养日期</summary>
        public DateTime? LAST_DATE { get; set; }

        /// <summary>下次保养日期</summary>
        public DateTime? NEXT_DATE { get; set; }
    }
}
