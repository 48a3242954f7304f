using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 用户门户配置
    /// </summary>
    public class WELVALIA_PORTAL_CONFIG
    {
        /// <summary>主键</summary>
        public string P_ID { get; set; }

        /// <summary>用户ID</summary>
        public string USER_ID { get; set; }

        /// <summary>各列宽度比例，如 0.25:0.5:0.25</summary>
        public string PORTAL_COLUMN { get; set; }
    }
}
