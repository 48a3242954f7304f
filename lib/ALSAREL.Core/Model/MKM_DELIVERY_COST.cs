using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 发货费用 MKM_DELIVERY_COST
    /// </summary>
    public class MKM_DELIVERY_COST
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 出货单号
        /// </summary>
        public string DELIVERY_NO { get; set; }

        /// <summary>
        /// 物流公司
        /// </summary>
        public string LOGISTICS_COMPANY { get; set; }

        /// <summary>
        /// 运单号
        /// </summary>
        public string WAYBILL_NO { get; set; }

        /// <summary>
        /// 费用
        /// </summary>
        public decimal? COST { get; set; }

        /// <summary>
        /// 发货费用（即 COST）
        /// </summary>
        public decimal? DELIVERY_COST { get { return COST; } }

        /// <summary>
        /// 发货日期
        /// </summary>
        public DateTime? SEND_DATE { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string REMARK { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string CREATE_USER { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CREATE_DATE { get; set; }
    }
}
