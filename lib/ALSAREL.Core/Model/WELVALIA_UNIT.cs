using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 计量单位
    /// </summary>
    public class WELVALIA_UNIT
    {
        /// <summary>单位编码</summary>
        public string UNIT_ID { get; set; }

        /// <summary>单位名称</summary>
        public string UNIT_NAME { get; set; }

        /// <summary>说明</summary>
        public string UNIT_DSCR { get; set; }

        /// <summary>类型</summary>
        public string UNIT_TYPE { get; set; }

        /// <summary>顺序</summary>
        public int? SEQ_NO { get; set; }
    }
}
