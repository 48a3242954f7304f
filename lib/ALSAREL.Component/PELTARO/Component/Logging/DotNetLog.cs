/*
 * Writes one row per call to the WELVALIA_LOG table through DbHelper. Each row is stamped with the
 * database time via now() and with the user taken from the forms ticket of the current request.
 * The enum overload only casts to int and calls the int version.
 */
using System;
using System.Web;
using System.Web.Security;
using ALSAREL.Component.Data;

namespace PELTARO.Component.Logging
{
    /// <summary>
    /// 系统日志：写入 WELVALIA_LOG，记录人为当前登录用户（Forms 票据 UserData 的第一段）
    /// </summary>
    public class DotNetLog
    {
        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="app">日志来源</param>
        /// <param name="page">记录日志的页面</param>
        /// <param name="type">日志类型</param>
        /// <param name="content">日志内容（超过 1000 字只取前 1000 字）</param>
        public static void WriteLog(string app, string page, int type, string content)
        {
            // Truncation keeps the stored text within 1000 characters; null content is stored as
            // NULL.
            if (content != null && content.Length > 1000)
            {
                content = content.Substring(0, 1000);
            }
            string sql = "insert into WELVALIA_LOG (LOG_TYPE, LOG_CONTENT, LOG_APP, LOG_PAGE, LOG_USERID, LOG_DATE) "
                       + "values (@LOG_TYPE, @LOG_CONTENT, @LOG_APP, @LOG_PAGE, @LOG_USERID, now())";
            // The type is passed as a double, and the user ID is worked out on each call, so
            // logging outside a request or without a forms ticket stores "".
            DbHelper.Execute(sql, new
            {
                LOG_TYPE = Convert.ToDouble(type),
                LOG_CONTENT = content,
                LOG_APP = app,
                LOG_PAGE = page,
                LOG_USERID = CurrentUserId()
            });
        }

        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="app">日志来源</param>
        /// <param name="page">记录日志的页面</param>
        /// <param name="type">日志类型</param>
        /// <param name="content">日志内容（超过 1000 字只取前 1000 字）</param>
        public static void WriteLog(string app, string page, LogType type, string content)
        {
            WriteLog(app, page, (int)type, content);
        }

        /// <summary>
        /// 当前登录用户 ID（票据 UserData 按 '|' 分隔的第一段）；未登录时为 ""
        /// </summary>
        private static string CurrentUserId()
        {
            HttpContext context = HttpContext.Current;
            if (context == null || context.User == null)
            {
                return "";
            }
            FormsIdentity identity = context.User.Identity as FormsIdentity;
            if (identity == null || identity.Ticket == null || identity.Ticket.UserData == null)
            {
                return "";
            }
            // Only the text before the first '|' is used; for example, UserData "u01|Admin" gives
            // u01. Data with no '|' is returned whole.
            return identity.Ticket.UserData.Split('|')[0];
        }
    }
}
