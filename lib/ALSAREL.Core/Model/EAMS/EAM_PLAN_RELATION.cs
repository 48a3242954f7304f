using System;

namespace ALSAREL.Core.Model.EAMS
{
    /// <summary>
    /// 月度计划与计划项的关系 EAM_PLAN_RELATION
    /// </summary>
    public class EAM_PLAN_RELATION
    {
        /// <summary>关系ID</summary>
        public string P_ID { get; set; }

        /// <summary>计划ID</summary>
        public string PLAN_ID { get; set; }

        /// <summary>计划项ID</summary>
        public string PLAN_DETAIL_ID { get; set; }
    }
}
