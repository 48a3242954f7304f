using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 故障代码 EAM_FAULT（按设备分类）
    /// </summary>
    public class EAM_FAULT
    {
        /// <summary>主键</summary>
        public string P_ID { get; set; }

        /// <summary>设备分类</summary>
        public string SORT_ID { get; set; }

        /// <summary>故障代码</summary>
        public string FAULTY_NAME { get; set; }

        /// <summary>故障级别（字典 EAM_FAULT.FAULT_LEVEL）</summary>
        public string FAULTY_LEVEL { get; set; }

        /// <summary>故障描述</summary>
        public string FAULTY_DSCR { get; set; }

        /// <summary>故障原因</summary>
        public string FAULTY_REASON { get; set; }

        /// <summary>处理方法</summary>
        public string FAULTY_HANDLE { get; set; }

        /// <summary>序号</summary>
        public decimal? SEQ { get; set; }

        /// <summary>创建人</summary>
        public string CREATE_USER { get; set; }

        /// <summary>创建时间</summary>
        public DateTime? CREATE_DATE { get; set; }
    }
}
