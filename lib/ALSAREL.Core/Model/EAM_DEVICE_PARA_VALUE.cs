using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 设备参数值
    /// </summary>
    public class EAM_DEVICE_PARA_VALUE
    {
        /// <summary>主键</summary>
        public string P_ID { get; set; }

        /// <summary>设备主键</summary>
        public string DEVICE_P_ID { get; set; }

        /// <summary>参数ID</summary>
        public string PARA_P_ID { get; set; }

        /// <summary>参数名称</summary>
        public string PARA_NAME { get; set; }

        /// <summary>参数值</summary>
        public string PARA_VALUE { get; set; }

        /// <summary>修改人</summary>
        public string MODIFY_USER { get; set; }

        /// <summary>修改时间</summary>
        public DateTime? MODIFY_DATE { get; set; }
    }
}
