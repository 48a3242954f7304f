using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 设备与档案目录项的关联（附件挂在其 P_ID 上）
    /// </summary>
    public class EAM_DEVICE_DIRECTORYITEM
    {
        /// <summary>主键</summary>
        public string P_ID { get; set; }

        /// <summary>设备主键</summary>
        public string DEVICE_ID { get; set; }

        /// <summary>目录项</summary>
        public string ITEM_ID { get; set; }

        /// <summary>创建人</summary>
        public string CREATE_USER { get; set; }

        /// <summary>创建时间</summary>
        public DateTime? CREATE_DATE { get; set; }
    }
}
