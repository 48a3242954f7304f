using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 检修计划项 EAM_PLAN_DETAIL（PLAN_RESOURCE：0 手工 1 历史计划 3 故障；STATUS：0 未处理）
    /// </summary>
    public class EAM_PLAN_DETAIL
    {
        /// <summary>计划项ID</summary>
        public string P_ID { get; set; }

        /// <summary>所属计划</summary>
        public string PLAN_ID { get; set; }

        /// <summary>计划日期</summary>
        public DateTime? PLAN_DATE { get; set; }

        /// <summary>设备编号</summary>
        public string DEVICE_ID { get; set; }

        /// <summary>设备名称</summary>
        public string DEVICE_NAME { get; set; }

        /// <summary>部门</summary>
        public string DEPT_ID { get; set; }

        /// <summary>费用</summary>
        public decimal? COST { get; set; }

        /// <summary>验收人</summary>
        public string CHECK_PERSON { get; set; }

        /// <summary>检修人</summary>
        public string INSPECT_PERSON { get; set; }

        /// <summary>检修内容</summary>
        public string PLAN_CONTENT { get; set; }

        /// <summary>来源</summary>
        public string PLAN_RESOURCE { get; set; }

        /// <summary>所需工时</summary>
        public decimal? REQUIRED_TIME { get; set; }

        /// <summary>计划项类型（EAM_PLAN_SORT）</summary>
        public string SORT_ID { get; set; }

        /// <summary>故障记录</summary>
        public string FAULT_ID { get; set; }

        /// <summary>状态</summary>
        public decimal? STATUS { get; set; }

        /// <summary>创建时间</summary>
        public DateTime? CREATE_DATE { get; set; }

        /// <summary>创建人</summary>
        public string CREATE_USER { get; set; }

        /// <summary>修改时间</summary>
        public DateTime? MODIFY_DATE { get; set; }

        /// <summary>修改人</summary>
        public string MODIFY_USER { get; set; }
    }
}
