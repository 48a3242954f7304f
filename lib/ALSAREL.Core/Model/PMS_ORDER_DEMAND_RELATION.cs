using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 采购项与采购需求的对应 PMS_ORDER_DEMAND_RELATION
    /// </summary>
    public class PMS_ORDER_DEMAND_RELATION
    {
        /// <summary>订单明细主键</summary>
        public string P_ID { get; set; }

        /// <summary>采购项编号</summary>
        public string PCM_ID { get; set; }

        /// <summary>采购需求ID</summary>
        public string DEMAND_ID { get; set; }
    }
}
