using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 计量器具台账
    /// </summary>
    public class EAM_MEASURE
    {
        /// <summary>主键</summary>
        public string P_ID { get; set; }

        /// <summary>计量器具编码</summary>
        public string MEASURE_ID { get; set; }

        /// <summary>计量器具名称</summary>
        public string MEASURE_NAME { get; set; }

        /// <summary>计量器具描述</summary>
        public string MEASURE_DSCR { get; set; }

        /// <summary>类型编码</summary>
        public string SORT_ID { get; set; }

        /// <summary>类型描述</summary>
        public string SORT_NAME { get; set; }

        /// <summary>使用状态</summary>
        public string STATUS_ID { get; set; }

        /// <summary>使用状态描述</summary>
        public string STATUS_NAME { get; set; }

        /// <summary>所属部门</summary>
        public string DEPT_ID { get; set; }

        /// <summary>所属部门描述</summary>
        public string DEPT_NAME { get; set; }

        /// <summary>负责人</summary>
        public string MANAGER { get; set; }

        /// <summary>ABC分类</summary>
        public string ABC_TYPE { get; set; }

        /// <summary>规格型号</summary>
        public string SPEC { get; set; }

        /// <summary>制造商</summary>
        public string MANUFACTURER { get; set; }

        /// <summary>供应商</summary>
        public string SUPPLIER { get; set; }

        /// <summary>资产编码</summary>
        public string ASSET_CODE { get; set; }

        /// <summary>采购价格</summary>
        public decimal? PURCHASE_PRICE { get; set; }

        /// <summary>出厂编号</summary>
        public string MANUFACTURING_NO { get; set; }

        /// <summary>出厂日期</summary>
        public DateTime? PRODUCTION_DATE { get; set; }

        /// <summary>测量范围</summary>
        public string MEASUREMENT_RANGE { get; set; }

        /// <summary>准确度</summary>
        public string ACCURACY { get; set; }

        /// <summary>证书编号</summary>
        public string CERTIFICATE_NO { get; set; }

        /// <summary>安放位置</summary>
        public string POSITION { get; set; }

        /// <summary>有效期</summary>
        public DateTime? VALIDITY_PERIOD { get; set; }

        /// <summary>启用日期</summary>
        public DateTime? ENABLE_DATE { get; set; }

        /// <summary>检验周期</summary>
        public decimal? INSPECTION_CYCLE { get; set; }

        /// <summary>序号</summary>
        public decimal? SEQ_NO { get; set; }

        /// <summary>备注</summary>
        public string REMARK { get; set; }

        /// <summary>检验机构</summary>
        public string INSPECT_DEPT_ID { get; set; }

        /// <summary>检验机构名称</summary>
        public string INSPECT_DEPT_NAME { get; set; }

        /// <summary>检验方式</summary>
        public string INSPECT_TYPE { get; set; }

        /// <summary>创建人</summary>
        public string CREATE_USER { get; set; }

        /// <summary>创建时间</summary>
        public DateTime? CREATE_DATE { get; set; }

        /// <summary>修改人</summary>
        public string MODIFY_USER { get; set; }

        /// <summary>修改时间</summary>
        public DateTime? MODIFY_DATE { get; set; }
    }
}
