using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 设备台账
    /// </summary>
    public class EAM_DEVICE_INFO
    {
        /// <summary>主键</summary>
        public string P_ID { get; set; }

        /// <summary>设备编码</summary>
        public string DEVICE_NO { get; set; }

        /// <summary>设备名称</summary>
        public string DEVICE_NAME { get; set; }

        /// <summary>设备描述</summary>
        public string DEVICE_DSCR { get; set; }

        /// <summary>设备专业</summary>
        public string MAJOR_ID { get; set; }

        /// <summary>设备专业描述</summary>
        public string MAJOR_NAME { get; set; }

        /// <summary>设备分类</summary>
        public string SORT_ID { get; set; }

        /// <summary>设备分类描述</summary>
        public string SORT_NAME { get; set; }

        /// <summary>使用状态</summary>
        public string STATUS_ID { get; set; }

        /// <summary>使用状态描述（0 在役）</summary>
        public string STATUS_NAME { get; set; }

        /// <summary>运行状态</summary>
        public string RUNNING_STATUS { get; set; }

        /// <summary>运行状态描述</summary>
        public string RUNNINGSTATUS_NAME { get; set; }

        /// <summary>所属装置</summary>
        public string EQ_ID { get; set; }

        /// <summary>所属装置描述</summary>
        public string EQ_NAME { get; set; }

        /// <summary>所属单位（车间、工位）</summary>
        public string DEPT_ID { get; set; }

        /// <summary>所属单位描述</summary>
        public string DEPT_NAME { get; set; }

        /// <summary>设备负责人</summary>
        public string MANAGER { get; set; }

        /// <summary>规格型号</summary>
        public string SPEC { get; set; }

        /// <summary>制造商</summary>
        public string MANUFACTURER { get; set; }

        /// <summary>供应商</summary>
        public string SUPPLIER { get; set; }

        /// <summary>出厂编号</summary>
        public string MANUFACTURING_NO { get; set; }

        /// <summary>出厂日期</summary>
        public DateTime? PRODUCTION_DATE { get; set; }

        /// <summary>安装日期</summary>
        public DateTime? INSTALLATION_DATE { get; set; }

        /// <summary>投用日期</summary>
        public DateTime? ENABLE_DATE { get; set; }

        /// <summary>资产代码</summary>
        public string ASSET_CODE { get; set; }

        /// <summary>设备位号</summary>
        public string DEVICE_TAG { get; set; }

        /// <summary>设备重量</summary>
        public decimal? DEVICE_WEIGHT { get; set; }

        /// <summary>采购价格</summary>
        public decimal? PURCHASE_PRICE { get; set; }

        /// <summary>检验周期</summary>
        public decimal? INSPECTION_CYCLE { get; set; }

        /// <summary>备注</summary>
        public string REMARK { get; set; }

        /// <summary>序号</summary>
        public decimal? SEQ_NO { get; set; }

        /// <summary>位置</summary>
        public string POSITION { get; set; }

        /// <summary>保养类型</summary>
        public string DEVICE_CARE_TYPE { get; set; }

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
