using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 即时消息（聊天记录）WELVALIA_MESSAGE
    /// </summary>
    public class WELVALIA_MESSAGE
    {
        /// <summary>
        /// 消息ID（GUID）
        /// </summary>
        public string MESSAGE_ID { get; set; }

        /// <summary>
        /// 发送人（用户ID）
        /// </summary>
        public string SENDER_USERID { get; set; }

        /// <summary>
        /// 接收人（用户ID）
        /// </summary>
        public string RECEIVER_USERID { get; set; }

        /// <summary>
        /// 消息内容（HTML）
        /// </summary>
        public string MESSAGE_CONTENT { get; set; }

        /// <summary>
        /// 发送时间
        /// </summary>
        public DateTime? SENDER_DATE { get; set; }
    }
}
