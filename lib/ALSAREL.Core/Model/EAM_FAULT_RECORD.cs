using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 故障、隐患记录 EAM_FAULT_RECORD（分类在隐患分类下的为隐患）
    /// </summary>
    public class EAM_FAULT_RECORD
    {
        /// <summary>主键</summary>
        public string P_ID { get; set; }

        /// <summary>故障、隐患分类</summary>
        public string SORT_ID { get; set; }

        /// <summary>设备主键</summary>
        public string DEVICE_ID { get; set; }

        /// <summary>设备名称</summary>
        public string DEVICE_NAME { get; set; }

        /// <summary>故障代码主键</summary>
        public string FAULTY_ID { get; set; }

        /// <summary>故障代码</summary>
        public string FAULTY_NAME { get; set; }

        /// <summary>故障描述</summary>
        public string FAULTY_DSCR { get; set; }

        /// <summary>故障原因</summary>
        public string FAULTY_REASON { get; set; }

        /// <summary>故障处理</summary>
        public string FAULTY_HANDLE { get; set; }

        /// <summary>开始时间</summary>
        public DateTime? START_DATE { get; set; }

        /// <summary>结束时间</summary>
        public DateTime? END_DATE { get; set; }

        /// <summary>处理人</summary>
        public string HANDLE_USER { get; set; }

        /// <summary>处理时间</summary>
        public DateTime? HANDLE_DATE { get; set; }

        /// <summary>状态（0 未处理 1 已处理）</summary>
        public decimal? STATUS { get; set; }

        /// <summary>备注</summary>
        public string REMARK { get; set; }

        /// <summary>登记人</summary>
        public string CREATE_USER { get; set; }

        /// <summary>登记时间</summary>
        public DateTime? CREATE_DATE { get; set; }
    }
}
