namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 通知接收人 WELVALIA_NOTICE_USER（每个接收人一行）
    /// </summary>
    public class WELVALIA_NOTICE_USER
    {
        /// <summary>
        /// 主键（GUID）
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 通知ID
        /// </summary>
        public string NOTICE_ID { get; set; }

        /// <summary>
        /// 接收人（用户ID）
        /// </summary>
        public string USER_ID { get; set; }

        /// <summary>
        /// 阅读标志（0 未读，1 已读）
        /// </summary>
        public int? READ_FLAG { get; set; }
    }
}
