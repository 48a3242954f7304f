using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 客户收货地址 MKM_CUSTOMER_ADDRESS
    /// </summary>
    public class MKM_CUSTOMER_ADDRESS
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 客户编码
        /// </summary>
        public string CUSTOMER_ID { get; set; }

        /// <summary>
        /// 收货地址
        /// </summary>
        public string RECEIVE_ADDRESS { get; set; }

        /// <summary>
        /// 收货人
        /// </summary>
        public string RECEIVER { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        public string TELEPHONE { get; set; }

        /// <summary>
        /// 邮编
        /// </summary>
        public string ZIPCODE { get; set; }

        /// <summary>
        /// 默认地址：1 是 0 否
        /// </summary>
        public int? DEFAULT_FLAG { get; set; }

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
