using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 计量器具分类参数
    /// </summary>
    public class EAM_MEASURE_PARA
    {
        /// <summary>参数ID</summary>
        public string PARA_ID { get; set; }

        /// <summary>分类</summary>
        public string SORT_ID { get; set; }

        /// <summary>参数名称</summary>
        public string PARA_NAME { get; set; }

        /// <summary>数据类型：0 数字 1 文本</summary>
        public string DATA_TYPE { get; set; }

        /// <summary>单位</summary>
        public string UNIT { get; set; }

        /// <summary>备注</summary>
        public string REMARK { get; set; }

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
