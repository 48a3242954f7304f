using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 通知公告 WELVALIA_NOTICE
    /// </summary>
    public class WELVALIA_NOTICE
    {
        /// <summary>
        /// 通知ID（GUID）
        /// </summary>
        public string NOTICE_ID { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string NOTICE_TITLE { get; set; }

        /// <summary>
        /// 类型（1 通知，2 公告，3、4 看板滚动公告）
        /// </summary>
        public string NOTICE_TYPE { get; set; }

        /// <summary>
        /// 紧急程度（1 一般，2 重要，3 紧急）
        /// </summary>
        public string NOTICE_DEGREE { get; set; }

        /// <summary>
        /// 内容（HTML）
        /// </summary>
        public string NOTICE_CONTENT { get; set; }

        /// <summary>
        /// 发布人
        /// </summary>
        public string CREATE_USERID { get; set; }

        /// <summary>
        /// 发布时间
        /// </summary>
        public DateTime? CREATE_DATE { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public string MODIFY_USERID { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? MODIFY_DATE { get; set; }
    }
}
