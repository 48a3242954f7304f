using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 维修单 EAM_REPAIR_ORDER（由故障记录申请）
    /// </summary>
    public class EAM_REPAIR_ORDER
    {
        /// <summary>主键</summary>
        public string ORDER_ID { get; set; }

        /// <summary>设备主键</summary>
        public string DEVICE_ID { get; set; }

        /// <summary>设备名称</summary>
        public string DEVICE_NAME { get; set; }

        /// <summary>问题描述</summary>
        public string PROBLEM_DSCR { get; set; }

        /// <summary>处理结果</summary>
        public string HANDLE_RESULT { get; set; }

        /// <summary>原因</summary>
        public string REASON { get; set; }

        /// <summary>申请人</summary>
        public string APPLY_USER { get; set; }

        /// <summary>申请时间</summary>
        public DateTime? APPLY_DATE { get; set; }

        /// <summary>状态（0 新建）</summary>
        public decimal? STATUS { get; set; }

        /// <summary>故障记录主键</summary>
        public string RECORD_ID { get; set; }

        /// <summary>创建人</summary>
        public string CREATE_USER { get; set; }

        /// <summary>创建时间</summary>
        public DateTime? CREATE_DATE { get; set; }
    }
}
