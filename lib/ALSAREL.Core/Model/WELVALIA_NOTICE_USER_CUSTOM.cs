namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 通知接收人（带姓名，编辑通知时回填接收人）
    /// </summary>
    public class WELVALIA_NOTICE_USER_CUSTOM
    {
        /// <summary>
        /// 接收人（用户ID）
        /// </summary>
        public string USER_ID { get; set; }

        /// <summary>
        /// 接收人姓名
        /// </summary>
        public string USER_NAME { get; set; }
    }
}
