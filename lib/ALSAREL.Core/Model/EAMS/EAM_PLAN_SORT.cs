using System;

namespace ALSAREL.Core.Model.EAMS
{
    /// <summary>
    /// 检修计划项类型 EAM_PLAN_SORT
    /// </summary>
    public class EAM_PLAN_SORT
    {
        /// <summary>类型ID</summary>
        public string SORT_ID { get; set; }

        /// <summary>类型名称</summary>
        public string SORT_NAME { get; set; }

        /// <summary>说明</summary>
        public string SORT_DSCR { get; set; }

        /// <summary>顺序</summary>
        public decimal? SEQ_NO { get; set; }
    }
}
