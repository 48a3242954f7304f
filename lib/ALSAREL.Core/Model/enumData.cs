using System.ComponentModel;

namespace ALSAREL.Core.Model.enumData
{
    /// <summary>
    /// 门户内容（枚举名即 Frame/PortalContent/ 下的页面名）
    /// </summary>
    public enum PORTAL_CONTENT
    {
        /// <summary>
        /// 通知公告
        /// </summary>
        [Description("通知公告")]
        News = 1,
        /// <summary>
        /// 我的日程
        /// </summary>
        [Description("我的日程")]
        Calendar = 2,
        /// <summary>
        /// 当前库存
        /// </summary>
        [Description("当前库存")]
        Stock = 3
    }

    /// <summary>
    /// 星期（值同 DayOfWeek，名称为工作日历的列标题）
    /// </summary>
    public enum weekdays
    {
        星期日 = 0,
        星期一 = 1,
        星期二 = 2,
        星期三 = 3,
        星期四 = 4,
        星期五 = 5,
        星期六 = 6
    }

    /// <summary>
    /// 工作日历的日期标志（WELVALIA_CALENDAR.FLAG）；除“正常上班”外均计为休息日
    /// </summary>
    public enum calendarFlags
    {
        正常上班 = 0,
        公休日 = 1,
        法定假日 = 2
    }
}
