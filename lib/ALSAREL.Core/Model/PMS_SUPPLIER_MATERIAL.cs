using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 供应商供应的物料 PMS_SUPPLIER_MATERIAL
    /// </summary>
    public class PMS_SUPPLIER_MATERIAL
    {
        /// <summary>主键</summary>
        public string P_ID { get; set; }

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

        /// <summary>最小采购量</summary>
        public decimal MIN_BUY { get; set; }

        /// <summary>单价</summary>
        public decimal PRICE { get; set; }

        /// <summary>币种</summary>
        public string CURRENCY { get; set; }

        /// <summary>创建人</summary>
        public string CREATE_USER { get; set; }
    }
}
