using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 供应商 PMS_SUPPLIER（编码大写；PRDCT_SORT 为供应品类“[品类ID][品类ID]…”）
    /// </summary>
    public class PMS_SUPPLIER
    {
        /// <summary>供应商编码</summary>
        public string SUPPLIER_ID { get; set; }

        /// <summary>名称</summary>
        public string SUPPLIER_NAME { get; set; }

        /// <summary>简称</summary>
        public string SHORT_NAME { get; set; }

        /// <summary>英文名</summary>
        public string SUPPLIER_EN { get; set; }

        /// <summary>地址</summary>
        public string ADDRESS { get; set; }

        /// <summary>电话</summary>
        public string TELPHONE { get; set; }

        /// <summary>传真</summary>
        public string FAX { get; set; }

        /// <summary>邮箱</summary>
        public string MAIL { get; set; }

        /// <summary>联系人</summary>
        public string SUPPLIER_CONTACTOR { get; set; }

        /// <summary>国家</summary>
        public string COUNTRY { get; set; }

        /// <summary>负责人</summary>
        public string RESPONSIBLE_PERSON { get; set; }

        /// <summary>供应品类</summary>
        public string PRDCT_SORT { get; set; }

        /// <summary>创建人</summary>
        public string CREATE_USER { get; set; }

        /// <summary>创建时间</summary>
        public DateTime CREATE_DATE { get; set; }
    }
}
