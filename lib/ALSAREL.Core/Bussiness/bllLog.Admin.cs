/*
 * Queries and aggregates WELVALIA_LOG for the log viewer and statistics pages. A log type divided
 * by 10 (integer) gives its category, for example 102 div 10 = 10. Shared SQL fragments supply the
 * user's display name and optional date bounds, and each undated ranking calls its ByDate version
 * with null bounds. The hourly distribution fills missing hours with zero so the result always has
 * 24 rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 系统日志业务类：日志查询与统计。
    /// 类别 = LOG_TYPE 的前两位（10 数据操作 101–103，20 用户操作 201–204，30 系统 303）。
    /// </summary>
    public static partial class bllLog
    {
        /// <summary>
        /// 日志记录人姓名（admin 为系统管理员，查不到用户时为用户ID）
        /// </summary>
        private const string UserName = "case when l.LOG_USERID='admin' then '系统管理员' else ifnull(u.USER_NAME, l.LOG_USERID) end";

        /// <summary>
        /// The left join keeps log rows whose user is not in WELVALIA_USERINFO; UserName then falls
        /// back to LOG_USERID.
        /// </summary>
        private const string FromLog = " from WELVALIA_LOG l left join WELVALIA_USERINFO u on u.USER_ID=l.LOG_USERID ";

        /// <summary>
        /// 查询日志（最新在前）
        /// </summary>
        /// <param name="start">开始日期 yyyy-MM-dd（含）</param>
        /// <param name="end">结束日期 yyyy-MM-dd（含）</param>
        /// <param name="userName">用户姓名或账号（包含即可）；空为全部</param>
        /// <param name="logType">日志类型或其上级类型；"100000" 为全部</param>
        /// <param name="app">日志来源；"100000" 为全部</param>
        public static DataTable GetLog(string start, string end, string userName, string logType, string app)
        {
            // The user filter matches display name, account or user id. The type filter matches
            // the exact type or its direct children, so '200000'-style parents would need child
            // rows in WELVALIA_LOG_TYPE. '100000' disables the type and source filters.
            string sql = "select l.LOG_ID, l.LOG_TYPE, t.TYPE_NAME, l.LOG_APP, l.LOG_PAGE, l.LOG_CONTENT, " + UserName + " as USER_NAME, "
                + "date_format(l.LOG_DATE,'%Y-%m-%d %H:%i:%s') as LOG_DATE" + FromLog + "left join WELVALIA_LOG_TYPE t on t.TYPE_ID=l.LOG_TYPE "
                + "where l.LOG_DATE>=@START and l.LOG_DATE<@END "
                + "and (@USER='' or " + UserName + " like @USER or u.USER_ACCOUNT like @USER or l.LOG_USERID like @USER) "
                + "and (@TYPE='100000' or l.LOG_TYPE=@TYPE or l.LOG_TYPE in (select TYPE_ID from WELVALIA_LOG_TYPE where PARENT_TYPE_ID=@TYPE)) "
                + "and (@APP='100000' or l.LOG_APP=@APP) order by l.LOG_DATE desc, l.LOG_ID desc";
            // Null or whitespace-only input becomes "", which switches the user filter off.
            string user = (userName ?? "").Trim();
            // END is the day after end, so the end date is fully included. For example, equal
            // start and end dates cover 24 hours. DateTime.Parse throws on null or unparsable
            // dates.
            return DbHelper.Query(sql, new
            {
                START = DateTime.Parse(start).Date,
                END = DateTime.Parse(end).Date.AddDays(1),
                USER = user.Length == 0 ? "" : "%" + user + "%",
                TYPE = string.IsNullOrEmpty(logType) ? "100000" : logType,
                APP = string.IsNullOrEmpty(app) ? "100000" : app
            });
        }

        /// <summary>
        /// 日志来源（LOG_APP）
        /// </summary>
        public static DataTable GetLogApp()
        {
            // Distinct sources in alphabetical order, with null and empty values left out.
            return DbHelper.Query("select distinct LOG_APP from WELVALIA_LOG where LOG_APP is not null and LOG_APP<>'' order by LOG_APP");
        }

        /// <summary>
        /// 日志类型（树，根 100000）
        /// </summary>
        public static List<WELVALIA_LOG_TYPE> GetLogType()
        {
            return DbHelper.ToList<WELVALIA_LOG_TYPE>(DbHelper.Query("select * from WELVALIA_LOG_TYPE order by TYPE_ID"));
        }

        #region 统计

        /// <summary>
        /// 该类型日志涉及的用户数（如 201：登录过的人数）
        /// </summary>
        public static string getLoginUserNum(int type)
        {
            // Counts distinct LOG_USERID values of exactly this type and returns the number as
            // text.
            return DbHelper.Scalar("select count(distinct LOG_USERID) from WELVALIA_LOG where LOG_TYPE=@TYPE", new { TYPE = type }).ToString();
        }

        /// <summary>
        /// 该类型日志的次数（如 201：登录系统次数）
        /// </summary>
        public static string getLoginSysNum(int type)
        {
            return DbHelper.Scalar("select count(*) from WELVALIA_LOG where LOG_TYPE=@TYPE", new { TYPE = type }).ToString();
        }

        /// <summary>
        /// 该类型日志的次数（如 203：页面访问次数）
        /// </summary>
        public static string getVisitPageNum(int type)
        {
            return getLoginSysNum(type);
        }

        /// <summary>
        /// 某类别日志的次数（如 10：数据操作次数）
        /// </summary>
        public static string getDataNum(int n)
        {
            // MySQL integer division: types 101 to 103 all give 10, so n=10 counts every data
            // operation.
            return DbHelper.Scalar("select count(*) from WELVALIA_LOG where LOG_TYPE div 10=@N", new { N = n }).ToString();
        }

        /// <summary>
        /// 人员排行（日志条数）：USER_NAME、NUM
        /// </summary>
        public static DataTable getAllUserNum(int top)
        {
            return getAllUserNumByDate(null, null, top);
        }

        /// <summary>
        /// 时间段人员排行：USER_NAME、NUM
        /// </summary>
        /// <param name="start">开始日期（含）；null 为不限</param>
        /// <param name="end">结束日期（不含）；null 为不限</param>
        /// <param name="top">前几名</param>
        public static DataTable getAllUserNumByDate(string start, string end, int top)
        {
            // Grouped by user id and name, sorted by count, and cut to the first @TOP rows.
            string sql = "select " + UserName + " as USER_NAME, count(*) as NUM" + FromLog + "where l.LOG_USERID is not null" + DateFilter
                + " group by l.LOG_USERID, u.USER_NAME order by NUM desc limit @TOP";
            return DbHelper.Query(sql, DateParams(start, end, 0, top));
        }

        /// <summary>
        /// 功能访问排行（203 页面访问，按来源）：PAGE_NAME、NUM
        /// </summary>
        public static DataTable getAllPageNum(int top)
        {
            return getAllPageNumByDate(null, null, top);
        }

        /// <summary>
        /// 时间段功能访问排行：PAGE_NAME、NUM
        /// </summary>
        public static DataTable getAllPageNumByDate(string start, string end, int top)
        {
            // LOG_APP serves as the page name. Only type 203 rows are counted.
            string sql = "select l.LOG_APP as PAGE_NAME, count(*) as NUM from WELVALIA_LOG l where l.LOG_TYPE=203" + DateFilter
                + " group by l.LOG_APP order by NUM desc limit @TOP";
            return DbHelper.Query(sql, DateParams(start, end, 0, top));
        }

        /// <summary>
        /// 数据操作排行（按功能）：PAGE_NAME、ADD_NUM、MODIFY_NUM、DELETE_NUM、NUM
        /// </summary>
        /// <param name="dataNum">类别（10 数据操作）</param>
        /// <param name="pageNum">前几名</param>
        public static DataTable getAllDataDealNum(int dataNum, int pageNum)
        {
            return getAllDataDealNumByDate(dataNum, null, null, pageNum);
        }

        /// <summary>
        /// 时间段数据操作排行：PAGE_NAME、ADD_NUM、MODIFY_NUM、DELETE_NUM、NUM
        /// </summary>
        public static DataTable getAllDataDealNumByDate(int dataNum, string start, string end, int pageNum)
        {
            // In MySQL a comparison yields 1 or 0, so each sum counts matching rows. NUM counts
            // every type of the category, so with dataNum=10 it equals ADD_NUM + MODIFY_NUM +
            // DELETE_NUM.
            string sql = "select l.LOG_PAGE as PAGE_NAME, sum(l.LOG_TYPE=101) as ADD_NUM, sum(l.LOG_TYPE=102) as MODIFY_NUM, "
                + "sum(l.LOG_TYPE=103) as DELETE_NUM, count(*) as NUM from WELVALIA_LOG l where l.LOG_TYPE div 10=@N" + DateFilter
                + " group by l.LOG_PAGE order by NUM desc limit @TOP";
            return DbHelper.Query(sql, DateParams(start, end, dataNum, pageNum));
        }

        /// <summary>
        /// 数据操作的时间分布（按小时 0–23）：HOUR、NUM
        /// </summary>
        /// <param name="n">类别（10 数据操作）</param>
        public static DataTable getAllDataTimeNum(int n)
        {
            return HourDistribution(n);
        }

        /// <summary>
        /// 用户操作的时间分布（按小时 0–23）：HOUR、NUM
        /// </summary>
        /// <param name="n">类别（20 用户操作）</param>
        public static DataTable getAllUserTimeNum(int n)
        {
            return HourDistribution(n);
        }

        /// <summary>
        /// A null parameter removes its bound. START is inclusive and END exclusive, and END is not
        /// advanced a day here, unlike in GetLog.
        /// </summary>
        private const string DateFilter = " and (@START is null or l.LOG_DATE>=@START) and (@END is null or l.LOG_DATE<@END)";

        /// <summary>
        /// Null or empty dates become null, so that bound is not applied. Non-empty text is parsed
        /// and throws if invalid.
        /// </summary>
        private static object DateParams(string start, string end, int n, int top)
        {
            return new
            {
                START = string.IsNullOrEmpty(start) ? (DateTime?)null : DateTime.Parse(start),
                END = string.IsNullOrEmpty(end) ? (DateTime?)null : DateTime.Parse(end),
                N = n,
                TOP = top
            };
        }

        private static DataTable HourDistribution(int n)
        {
            // Hours with no logs are simply absent from this grouped result.
            DataTable counts = DbHelper.Query("select hour(LOG_DATE) as H, count(*) as NUM from WELVALIA_LOG where LOG_TYPE div 10=@N group by hour(LOG_DATE)", new { N = n });
            DataTable dt = new DataTable();
            dt.Columns.Add("HOUR", typeof(string));
            dt.Columns.Add("NUM", typeof(int));
            // Builds 24 rows labelled "00:00" to "23:00". For example, h=7 yields "07:00" with the
            // count from row H=7, or 0 when no such row exists.
            for (int h = 0; h < 24; h++)
            {
                DataRow[] found = counts.Select("H=" + h);
                dt.Rows.Add(h.ToString("00") + ":00", found.Length == 0 ? 0 : Convert.ToInt32(found[0]["NUM"]));
            }
            return dt;
        }

        #endregion
    }
}
