using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 设备保养记录（完成的保养任务） EAMS_DEVICE_CARE_RECORD
    /// </summary>
    public class EAMS_DEVICE_CARE_RECORD : EAMS_DEVICE_CARE_TASK
    {
        /// <summary>完成人</summary>
        public string CREATE_USER { get; set; }

        /// <summary>完成时间</summary>
        public DateTime? CREATE_DATE { get; set; }
    }
}
