using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 客户 MKM_CUSTOMER（主键 CUSTOM_ID）
    /// </summary>
    public class MKM_CUSTOMER
    {
        /// <summary>
        /// 客户编码
        /// </summary>
        public string CUSTOM_ID { get; set; }

        /// <summary>
        /// 中文名称
        /// </summary>
        public string CUSTOMER_CH_NAME { get; set; }

        /// <summary>
        /// 中文简称
        /// </summary>
        public string CUSTOMER_CH_ALIAS { get; set; }

        /// <summary>
        /// 联系人
        /// </summary>
        public string CUSTOMER_CONTACTOR { get; set; }

        /// <summary>
        /// 邮编
        /// </summary>
        public string CUSTOMER_ZIPCODE { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        public string CUSTOMER_TEL { get; set; }

        /// <summary>
        /// 国家
        /// </summary>
        public string CUSTOMER_COUNTRY { get; set; }

        /// <summary>
        /// 地区
        /// </summary>
        public string AREA { get; set; }

        /// <summary>
        /// 行业
        /// </summary>
        public string CUSTOMER_TRADE { get; set; }

        /// <summary>
        /// 地址
        /// </summary>
        public string CUSTOMER_ADDRESS { get; set; }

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
