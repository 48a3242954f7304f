using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 采购订单 PMS_ORDER（ORDER_TYPE 0 非标 / 1 标准物料；STATUS 0 暂存，1 已提交，3 退回可改）
    /// </summary>
    public class PMS_ORDER
    {
        /// <summary>订单编号</summary>
        public string ORDER_ID { get; set; }

        /// <summary>订单类型</summary>
        public decimal ORDER_TYPE { get; set; }

        /// <summary>供应商编码</summary>
        public string SUPPLIER_ID { get; set; }

        /// <summary>供应商名称</summary>
        public string SUPPLIER_NAME { get; set; }

        /// <summary>合同编号</summary>
        public string CONTRACT_CODE { get; set; }

        /// <summary>合同金额</summary>
        public decimal CONTRACT_PRICE { get; set; }

        /// <summary>折扣</summary>
        public decimal DISCOUNT { get; set; }

        /// <summary>币种</summary>
        public string CURRENCY { get; set; }

        /// <summary>发票号（逗号分隔）</summary>
        public string INVOICE_CODE { get; set; }

        /// <summary>到货地址</summary>
        public string ARRIVAL_ADDRESS { get; set; }

        /// <summary>到货联系人</summary>
        public string ARRIVAL_CONTACTOR { get; set; }

        /// <summary>到货联系电话</summary>
        public string ARRIVAL_TELPHONE { get; set; }

        /// <summary>备注</summary>
        public string REMARK { get; set; }

        /// <summary>序号</summary>
        public decimal SEQ_NO { get; set; }

        /// <summary>状态</summary>
        public decimal STATUS { get; set; }

        /// <summary>创建人</summary>
        public string CREATE_USER { get; set; }

        /// <summary>创建时间</summary>
        public DateTime CREATE_DATE { get; set; }
    }
}
