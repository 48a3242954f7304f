using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 合同 CTM_CONTRACT（订单的 MKM_ORDER.CONTRACT_ID 指向 P_ID）
    /// </summary>
    public class CTM_CONTRACT
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 合同编号
        /// </summary>
        public string CONTRACT_ID { get; set; }

        /// <summary>
        /// 存放位置
        /// </summary>
        public string SHELF_CODE { get; set; }

        /// <summary>
        /// 项目名称
        /// </summary>
        public string PROJECT_NAME { get; set; }

        /// <summary>
        /// 客户名称
        /// </summary>
        public string CUSTOMER_NAME { get; set; }

        /// <summary>
        /// 业主名称
        /// </summary>
        public string OWNER_NAME { get; set; }

        /// <summary>
        /// 合同类型：1 销售合同
        /// </summary>
        public int? CONTRACT_TYPE { get; set; }

        /// <summary>
        /// 签订日期
        /// </summary>
        public DateTime? CONTRACT_DATE { get; set; }

        /// <summary>
        /// 合同金额
        /// </summary>
        public decimal? CONTRACT_PRICE { get; set; }

        /// <summary>
        /// 金额单位
        /// </summary>
        public string CONTRACT_UNIT { get; set; }

        /// <summary>
        /// 付款方式
        /// </summary>
        public string PAYMENT_DSCR { get; set; }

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
