using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;
using ALSAREL.Core.Model.enumData;
using Ext.Net;

namespace ALSAREL.Core.Bussiness.WELVALIA
{
    /// <summary>
    /// 日历业务类：公司工作日历（WELVALIA_CALENDAR）与个人日程（WELVALIA_USER_CALENDAR）
    /// </summary>
    public partial class bllCalendar
    {
        #region 公司工作日历

        /// <summary>
        /// 某日的安排
        /// </summary>
        /// <param name="date">日期 yyyy-MM-dd</param>
        /// <returns>0 或 1 行：FLAG（calendarFlags）、REMARK</returns>
        public DataTable GetCalendarByDate(string date)
        {
            return DbHelper.Query("select FLAG, ifnull(REMARK,'') as REMARK from WELVALIA_CALENDAR where CALENDAR_DATE=@DATE", new { DATE = DateTime.Parse(date).Date });
        }

        /// <summary>
        /// 自动安排一个月：周六、周日为公休日，其余为正常上班（覆盖该月原有安排）
        /// </summary>
        /// <param name="month">该月中的任一日</param>
        /// <param name="userId">操作人</param>
        public bool AutoScheduling(DateTime month, string userId)
        {
            DateTime first = new DateTime(month.Year, month.Month, 1);
            for (DateTime d = first; d < first.AddMonths(1); d = d.AddDays(1))
            {
                bool weekend = d.DayOfWeek == DayOfWeek.Saturday || d.DayOfWeek == DayOfWeek.Sunday;
                calendarFlags flag = weekend ? calendarFlags.公休日 : calendarFlags.正常上班;
                if (!Save(d, (int)flag, "", userId))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 保存某日的安排
        /// </summary>
        /// <param name="date">日期 yyyy-MM-dd</param>
        /// <param name="flag">calendarFlags 的值</param>
        /// <param name="remark">备注</param>
        /// <param name="userId">操作人</param>
        public bool SaveCalendar(string date, string flag, string remark, string userId)
        {
            DateTime d;
            int f;
            if (!DateTime.TryParse(date, out d) || !int.TryParse(flag, out f) || !Enum.IsDefined(typeof(calendarFlags), f))
            {
                return false;
            }
            return Save(d.Date, f, remark, userId);
        }

        private bool Save(DateTime date, int flag, string remark, string userId)
        {
            string sql = "insert into WELVALIA_CALENDAR (CALENDAR_DATE, FLAG, REMARK, OPERATOR_ID, OPERATE_DATE) values (@DATE, @FLAG, @REMARK, @USER_ID, now()) "
                + "on duplicate key update FLAG=@FLAG, REMARK=@REMARK, OPERATOR_ID=@USER_ID, OPERATE_DATE=now()";
            return DbHelper.Execute(sql, new { DATE = date, FLAG = flag, REMARK = remark ?? "", USER_ID = userId }) > 0;
        }

        #endregion

        #region 个人日程

        /// <summary>
        /// 用户的日程，转为日历事件：EventId 为序号，CalendarId 为紧急程度，Url 带日程主键 P_ID
        /// </summary>
        public List<EventModel> GetUserCalendar(string userId)
        {
            DataTable dt = DbHelper.Query("select * from WELVALIA_USER_CALENDAR where USER_ID=@USER_ID order by START_DATE, START_TIME", new { USER_ID = userId });
            List<EventModel> list = new List<EventModel>();
            foreach (WELVALIA_USER_CALENDAR c in DbHelper.ToList<WELVALIA_USER_CALENDAR>(dt))
            {
                bool allDay = c.IS_ALLDAY != 0;
                list.Add(new EventModel
                {
                    EventId = list.Count + 1,
                    CalendarId = c.COLOR_ID,
                    Title = c.TITLE,
                    StartDate = At(c.START_DATE, allDay ? null : c.START_TIME),
                    EndDate = At(c.END_DATE, allDay ? null : c.END_TIME),
                    IsAllDay = allDay,
                    Notes = c.REMARK,
                    Url = c.P_ID
                });
            }
            return list;
        }

        private static DateTime? At(DateTime? date, string time)
        {
            TimeSpan t;
            if (date == null || string.IsNullOrEmpty(time) || !TimeSpan.TryParse(time, out t))
            {
                return date;
            }
            return date.Value.Date + t;
        }

        /// <summary>
        /// 保存日程：P_ID 为空时新增，否则修改本人的日程
        /// </summary>
        /// <returns>1 成功，0 失败</returns>
        public int SaveUserCalendar(WELVALIA_USER_CALENDAR c, string userId)
        {
            c.USER_ID = userId;
            if (c.IS_ALLDAY == 1)
            {
                c.START_TIME = "";
                c.END_TIME = "";
            }
            if (string.IsNullOrEmpty(c.P_ID))
            {
                c.P_ID = Guid.NewGuid().ToString();
                return DbHelper.Insert("WELVALIA_USER_CALENDAR", c) == 1 ? 1 : 0;
            }
            string sql = "update WELVALIA_USER_CALENDAR set TITLE=@TITLE, START_DATE=@START_DATE, END_DATE=@END_DATE, START_TIME=@START_TIME, END_TIME=@END_TIME, "
                + "IS_ALLDAY=@IS_ALLDAY, COLOR_ID=@COLOR_ID, REMARK=@REMARK where P_ID=@P_ID and USER_ID=@USER_ID";
            return DbHelper.Execute(sql, c) == 1 ? 1 : 0;
        }

        /// <summary>
        /// 删除日程
        /// </summary>
        /// <returns>1 成功，0 失败</returns>
        public int DeleteUserCalendar(string pId)
        {
            return DbHelper.Execute("delete from WELVALIA_USER_CALENDAR where P_ID=@P_ID", new { P_ID = pId }) == 1 ? 1 : 0;
        }

        #endregion
    }
}
