using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 发货费用与出货明细的对应 MKM_DELIVERY_COST_LIST
    /// </summary>
    public class MKM_DELIVERY_COST_LIST
    {
        /// <summary>
        /// 发货费用 P_ID
        /// </summary>
        public string COST_PID { get; set; }

        /// <summary>
        /// 出货明细 P_ID
        /// </summary>
        public string LIST_PID { get; set; }
    }
}
