/*
 * Reads cookies from the current request and adds cookies to the current response. It returns ""
 * or does nothing when there is no HTTP context.
 */
using System;
using System.Web;

namespace ALSAREL.Component.Tools.DotNetBean
{
    /// <summary>
    /// Cookie 读写
    /// </summary>
    public class CookieHelper
    {
        /// <summary>
        /// 读取当前请求中的 Cookie 值
        /// </summary>
        /// <param name="strName">名称</param>
        /// <returns>Cookie 值；不存在时返回 ""</returns>
        public static string GetCookie(string strName)
        {
            HttpContext context = HttpContext.Current;
            if (context == null || context.Request.Cookies == null)
            {
                return "";
            }
            HttpCookie cookie = context.Request.Cookies[strName];
            // Callers never get null: a missing cookie and a cookie with no value both give "".
            if (cookie == null || cookie.Value == null)
            {
                return "";
            }
            return cookie.Value;
        }

        /// <summary>
        /// 写入 Cookie
        /// </summary>
        /// <param name="strName">名称</param>
        /// <param name="strValue">值</param>
        /// <param name="expires">过期天数</param>
        public static void WriteCookie(string strName, string strValue, int expires)
        {
            HttpContext context = HttpContext.Current;
            if (context == null)
            {
                return;
            }
            HttpCookie cookie = new HttpCookie(strName);
            cookie.Value = strValue;
            // Expiry is counted from the server's local time. A negative day count sets a past
            // date, which browsers treat as removing the cookie.
            cookie.Expires = DateTime.Now.AddDays(expires);
            // Set replaces a cookie of the same name already added to this response instead of
            // adding a second one.
            context.Response.Cookies.Set(cookie);
        }
    }
}
