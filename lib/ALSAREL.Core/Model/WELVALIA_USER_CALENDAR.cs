using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 个人日程 WELVALIA_USER_CALENDAR
    /// </summary>
    public class WELVALIA_USER_CALENDAR
    {
        /// <summary>
        /// 主键（GUID；空为新增）
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        public string USER_ID { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string TITLE { get; set; }

        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime? START_DATE { get; set; }

        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime? END_DATE { get; set; }

        /// <summary>
        /// 开始时间（HH:mm:ss，全天为空）
        /// </summary>
        public string START_TIME { get; set; }

        /// <summary>
        /// 结束时间（HH:mm:ss，全天为空）
        /// </summary>
        public string END_TIME { get; set; }

        /// <summary>
        /// 全天（1 是，0 否）
        /// </summary>
        public int? IS_ALLDAY { get; set; }

        /// <summary>
        /// 紧急程度/颜色（日历 CalendarId）
        /// </summary>
        public int? COLOR_ID { get; set; }

        /// <summary>
        /// 详细内容
        /// </summary>
        public string REMARK { get; set; }
    }
}
