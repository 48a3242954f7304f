using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 装置（EQ）EAM_EQUIP_INFO
    /// </summary>
    public class EAM_EQUIP_INFO
    {
        /// <summary>装置编号</summary>
        public string EQ_ID { get; set; }

        /// <summary>装置名称</summary>
        public string EQ_NAME { get; set; }

        /// <summary>最近的开停状态（0 停，1 开）</summary>
        public string STATUS { get; set; }
    }
}
