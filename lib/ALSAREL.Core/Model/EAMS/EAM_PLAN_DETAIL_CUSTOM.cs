using System;

namespace ALSAREL.Core.Model.EAMS
{
    /// <summary>
    /// 检修计划项（列表）
    /// </summary>
    public class EAM_PLAN_DETAIL_CUSTOM : EAM_PLAN_DETAIL
    {
        /// <summary>计划项类型名称</summary>
        public string SORT_NAME { get; set; }

        /// <summary>部门名称</summary>
        public string DEPT_NAME { get; set; }
    }
}
