using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 设备检修计划 EAM_PLAN（PLAN_TYPE：1 年度 2 季度 3 月度）
    /// </summary>
    public class EAM_PLAN
    {
        /// <summary>计划ID</summary>
        public string PLAN_ID { get; set; }

        /// <summary>计划期间的第一天</summary>
        public DateTime PLAN_DATE { get; set; }

        /// <summary>计划类型</summary>
        public string PLAN_TYPE { get; set; }

        /// <summary>计划名称</summary>
        public string PLAN_NAME { get; set; }

        /// <summary>部门</summary>
        public string DEPT_ID { get; set; }

        /// <summary>备注</summary>
        public string REMARK { get; set; }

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
