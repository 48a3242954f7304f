using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 订单明细（订单行）MKM_ORDER_DETAIL
    /// </summary>
    public partial class MKM_ORDER_DETAIL
    {
        /// <summary>
        /// 订单行ID
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string ORDER_ID { get; set; }

        /// <summary>
        /// 产品（物料）编号
        /// </summary>
        public string MATERIAL_ID { get; set; }

        /// <summary>
        /// 订购数量
        /// </summary>
        public double? MATERIAL_NUM { get; set; }
    }
}
