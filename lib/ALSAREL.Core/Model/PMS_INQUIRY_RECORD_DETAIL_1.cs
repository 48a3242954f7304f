using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 询价单明细 PMS_INQUIRY_RECORD_DETAIL_1（物料与供应商报价）
    /// </summary>
    public class PMS_INQUIRY_RECORD_DETAIL_1
    {
        /// <summary>主键</summary>
        public string P_ID { get; set; }

        /// <summary>询价单ID</summary>
        public string INQUIRY_ID { get; set; }

        /// <summary>采购需求ID</summary>
        public string DEMAND_ID { get; set; }

        /// <summary>来源（计划批次）</summary>
        public string SOURCE_ID { get; set; }

        /// <summary>物料编码</summary>
        public string MATERIAL_ID { get; set; }

        /// <summary>物料名称</summary>
        public string MATERIAL_NAME { get; set; }

        /// <summary>规格型号</summary>
        public string SPEC_DSCR { get; set; }

        /// <summary>材质</summary>
        public string TEXTURE_DSCR { get; set; }

        /// <summary>供应商编码</summary>
        public string SUPPLIER_ID { get; set; }

        /// <summary>供应商名称</summary>
        public string SUPPLIER_NAME { get; set; }

        /// <summary>可选供应商</summary>
        public string SUPPLIER_ID_SELECT { get; set; }

        /// <summary>报价</summary>
        public decimal PRICE { get; set; }

        /// <summary>到货天数</summary>
        public decimal ARRIVAL_DAY { get; set; }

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
