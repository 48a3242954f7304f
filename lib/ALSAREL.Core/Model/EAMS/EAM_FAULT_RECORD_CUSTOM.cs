using System;

namespace ALSAREL.Core.Model.EAMS
{
    /// <summary>
    /// 故障记录（转入检修计划）
    /// </summary>
    public class EAM_FAULT_RECORD_CUSTOM
    {
        /// <summary>故障记录ID</summary>
        public string P_ID { get; set; }

        /// <summary>日期</summary>
        public DateTime? PLAN_DATE { get; set; }

        /// <summary>设备编号</summary>
        public string DEVICE_ID { get; set; }

        /// <summary>设备名称</summary>
        public string DEVICE_NAME { get; set; }

        /// <summary>故障描述</summary>
        public string FAULTY_DSCR { get; set; }
    }
}
