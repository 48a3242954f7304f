/*
 * Pushes a title and content, plus a URL for the notify variant, to one user's browser through the
 * ChatHub SignalR context. Each method finds the user's entry in ChatHub.ConnectedUsers by user id
 * with connection type "Login". It then calls a client-side function on that single connection. If
 * no such entry exists, nothing is sent.
 */
using System.Linq;
using System.Web;
using Microsoft.AspNet.SignalR;

namespace ALSAREL.Site.Hubs
{
    /// <summary>
    /// 消息提醒类
    /// </summary>
    public class MessageAlert
    {
        /// <summary>
        /// Taken once from the global connection manager and shared by every static method, so
        /// messages can be pushed from outside a hub call.
        /// </summary>
        protected static IHubContext hubContext = GlobalHost.ConnectionManager.GetHubContext<ChatHub>();

        /// <summary>
        /// 读取哪个用户
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="title">标题</param>
        /// <param name="content">内容</param>
        public static void RemindUserMessageAlert(string userId,string title,string content)
        {
            // FirstOrDefault takes only the first match, so when a user has several "Login"
            // entries only one of them gets the alert.
            ChatHub.UserDetail user = ChatHub.ConnectedUsers.Where(x => x.FromUserId == userId && x.ConnectionType == "Login").FirstOrDefault();
            if (user != null)
            {
                var connectionId = user.ConnectionId;
                // The call is dynamic, so the client-side function name is not checked at compile
                // time and must match a handler registered in the page script.
                hubContext.Clients.Client(connectionId).remindUserMessageAlert(title, content);
            }
        }

        public static void RemindUserMessageNotify(string userId, string title, string content, string url)
        {
            ChatHub.UserDetail user = ChatHub.ConnectedUsers.Where(x => x.FromUserId == userId && x.ConnectionType == "Login").FirstOrDefault();
            if (user != null)
            {
                var connectionId = user.ConnectionId;
                hubContext.Clients.Client(connectionId).remindUserMessageNotify(title, content,url);
            }
        }

        /// <summary>
        /// 发送邮件
        /// </summary>
        protected static void SendEmail()
        {

        }

        /// <summary>
        ///发送手机短信息
        /// </summary>
        protected static void SendPhoneMessage()
        {
            
        }
    }
}
