using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 用户订阅的新闻类型 WELVALIA_USER_SUBSCRIBE
    /// </summary>
    public class WELVALIA_USER_SUBSCRIBE
    {
        /// <summary>
        /// 主键（GUID）
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        public string USER_ID { get; set; }

        /// <summary>
        /// 新闻类型ID
        /// </summary>
        public string NEWS_TYPE_ID { get; set; }

        /// <summary>
        /// 消息提醒（1 是，0 否）
        /// </summary>
        public string MESSAGE_FLAG { get; set; }

        /// <summary>
        /// 邮件提醒（1 是，0 否）
        /// </summary>
        public string EMAIL_FLAG { get; set; }

        /// <summary>
        /// 订阅时间
        /// </summary>
        public DateTime? CREATE_DATE { get; set; }
    }
}
