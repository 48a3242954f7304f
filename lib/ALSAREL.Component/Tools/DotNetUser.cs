/*
 * Builds the current user from the pipe-separated UserData of the Forms authentication ticket. It
 * falls back to empty strings when there is no request, no Forms identity or no user data.
 */
using System.Web;
using System.Web.Security;

namespace ALSAREL.Component.Tools
{
    /// <summary>
    /// 当前登录用户：Forms 票据 UserData 为 "USER_ID|USER_NUM|USER_ACCOUNT|USER_NAME"
    /// </summary>
    public class DotNetUser
    {
        /// <summary>用户ID（管理员为 admin）</summary>
        public string UserID { get; private set; }

        /// <summary>工号</summary>
        public string UserNum { get; private set; }

        /// <summary>登录账号</summary>
        public string UserAccount { get; private set; }

        /// <summary>姓名</summary>
        public string UserName { get; private set; }

        /// <summary>
        /// 取当前登录用户；未登录时各项为 ""
        /// </summary>
        public static DotNetUser GetUser()
        {
            string[] parts = new string[4];
            FormsIdentity identity = HttpContext.Current == null || HttpContext.Current.User == null ? null : HttpContext.Current.User.Identity as FormsIdentity;
            if (identity != null && identity.Ticket != null && identity.Ticket.UserData != null)
            {
                // A ticket with fewer than four fields leaves the trailing entries null, and those
                // become "" below. For example, "7|A01" gives UserID "7", UserNum "A01", and an
                // empty account and name.
                identity.Ticket.UserData.Split('|').CopyTo(parts, 0);
            }
            return new DotNetUser { UserID = parts[0] ?? "", UserNum = parts[1] ?? "", UserAccount = parts[2] ?? "", UserName = parts[3] ?? "" };
        }
    }
}
