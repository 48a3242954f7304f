using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 用户岗位
    /// </summary>
    public class WELVALIA_USER_POSITION
    {
        /// <summary>主键</summary>
        public string P_ID { get; set; }

        /// <summary>岗位ID</summary>
        public string POSITION_ID { get; set; }

        /// <summary>用户ID</summary>
        public string USER_ID { get; set; }

        /// <summary>默认岗位：1 是 0 否</summary>
        public int? DEFAULT_FLAG { get; set; }
    }
}
