using System;

namespace ALSAREL.Core.Model.EAMS
{
    /// <summary>
    /// 检修计划（列表）
    /// </summary>
    public class EAM_PLAN_CUSTOM : EAM_PLAN
    {
        /// <summary>季度</summary>
        public string PLAN_DATE_QUARTER { get; set; }

        /// <summary>部门名称</summary>
        public string DEPT_NAME { get; set; }
    }
}
