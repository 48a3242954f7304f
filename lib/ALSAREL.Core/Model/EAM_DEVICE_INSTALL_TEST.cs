using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 设备安装调试记录 EAM_DEVICE_INSTALL_TEST
    /// </summary>
    public class EAM_DEVICE_INSTALL_TEST
    {
        /// <summary>单据ID</summary>
        public string P_ID { get; set; }

        /// <summary>设备编号</summary>
        public string DEVICE_ID { get; set; }

        /// <summary>设备名称</summary>
        public string DEVICE_NAME { get; set; }

        /// <summary>类型</summary>
        public decimal? TYPE { get; set; }

        /// <summary>开始日期</summary>
        public DateTime? START_DATE { get; set; }

        /// <summary>结束日期</summary>
        public DateTime? END_DATE { get; set; }

        /// <summary>内容</summary>
        public string REASON { get; set; }

        /// <summary>备注</summary>
        public string REMARK { get; set; }

        /// <summary>操作人</summary>
        public string CREATE_USER { get; set; }

        /// <summary>操作时间</summary>
        public DateTime? CREATE_DATE { get; set; }
    }
}
