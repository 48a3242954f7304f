using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 采购订单明细 PMS_ORDER_DETAIL（采购项 ITEM_ID = "P"+序号）
    /// </summary>
    public class PMS_ORDER_DETAIL
    {
        /// <summary>主键</summary>
        public string P_ID { get; set; }

        /// <summary>订单编号</summary>
        public string ORDER_ID { get; set; }

        /// <summary>采购项编号</summary>
        public string ITEM_ID { get; set; }

        /// <summary>供应商编码</summary>
        public string SUPPLIER_ID { get; set; }

        /// <summary>物料编码</summary>
        public string MATERIAL_ID { get; set; }

        /// <summary>物料名称</summary>
        public string MATERIAL_NAME { get; set; }

        /// <summary>规格型号</summary>
        public string SPEC_DSCR { get; set; }

        /// <summary>材质</summary>
        public string TEXTURE_DSCR { get; set; }

        /// <summary>采购数量</summary>
        public decimal MATERIAL_NUM { get; set; }

        /// <summary>单价</summary>
        public decimal MATERIAL_PRICE { get; set; }

        /// <summary>折扣</summary>
        public double DISCOUNT { get; set; }

        /// <summary>币种</summary>
        public string CURRENCY { get; set; }

        /// <summary>计划到货日期</summary>
        public DateTime PLAN_ARRIVAL_DATE { get; set; }

        /// <summary>备注</summary>
        public string REMARK { get; set; }

        /// <summary>序号</summary>
        public decimal SEQ_NO { get; set; }

        /// <summary>创建人</summary>
        public string CREATE_USER { get; set; }

        /// <summary>创建时间</summary>
        public DateTime CREATE_DATE { get; set; }
    }
}
