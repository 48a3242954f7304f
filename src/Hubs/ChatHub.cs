/*
 * SignalR hub that tracks the open connections of logged-in users in a static list and relays
 * private messages. OnConnected records each connection with the sender's ID and name from the
 * forms ticket, plus the connectionType and toUserId query values. OnDisconnected drops the
 * connection by its ID. SendPrivateMessage saves the message through bllChat and pushes it to the
 * matching chat windows found in that list. If the recipient has no chat window open on the
 * sender, it sends a MessageAlert reminder instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Security;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using Microsoft.AspNet.SignalR;

namespace ALSAREL.Site.Hubs
{
    /// <summary>
    /// 即时消息集线器：框架页以 connectionType=Login 连接（接收消息提醒 MessageAlert），
    /// 聊天窗口以 connectionType=Chat、toUserId=对方 连接（收发私聊消息）
    /// </summary>
    public class ChatHub : Hub
    {
        /// <summary>
        /// The list is static because SignalR creates a hub instance per call. Every access is
        /// under lock(users), since connects, disconnects and sends run on different threads.
        /// </summary>
        private static readonly List<UserDetail> users = new List<UserDetail>();

        /// <summary>
        /// 当前连接的用户（快照）
        /// </summary>
        public static List<UserDetail> ConnectedUsers
        {
            // Returns a copy, so callers can enumerate without holding the lock.
            get { lock (users) return users.ToList(); }
        }

        /// <summary>
        /// 一个连接
        /// </summary>
        public class UserDetail
        {
            public string ConnectionId { get; set; }
            public string FromUserId { get; set; }
            public string FromUserName { get; set; }
            /// <summary>
            /// "Login" 框架页；"Chat" 聊天窗口
            /// </summary>
            public string ConnectionType { get; set; }
            /// <summary>
            /// 聊天窗口的对方用户ID
            /// </summary>
            public string ToUserId { get; set; }
        }

        /// <summary>
        /// 登录用户的票据数据：ID|工号|账号|姓名；未登录时为 null
        /// </summary>
        private string[] Ticket()
        {
            if (Context.User == null)
            {
                return null;
            }
            FormsIdentity identity = Context.User.Identity as FormsIdentity;
            if (identity == null)
            {
                return null;
            }
            return identity.Ticket.UserData.Split('|');
        }

        public override Task OnConnected()
        {
            string[] ticket = Ticket();
            // Connections without a forms ticket are not recorded, so they never receive private
            // messages.
            if (ticket != null)
            {
                UserDetail user = new UserDetail();
                user.ConnectionId = Context.ConnectionId;
                user.FromUserId = ticket[0];
                user.FromUserName = ticket[3];
                user.ConnectionType = Context.QueryString["connectionType"] ?? "Login";
                user.ToUserId = Context.QueryString["toUserId"];
                lock (users) users.Add(user);
            }
            return base.OnConnected();
        }

        public override Task OnDisconnected(bool stopCalled)
        {
            lock (users) users.RemoveAll(x => x.ConnectionId == Context.ConnectionId);
            return base.OnDisconnected(stopCalled);
        }

        /// <summary>
        /// 发送私聊消息：保存后送到对方与本人打开的聊天窗口；对方没有打开聊天窗口时提醒其框架页
        /// </summary>
        /// <param name="toUserId">接收人</param>
        /// <param name="message">消息内容（按文本保存）</param>
        /// <returns>是否已保存</returns>
        public bool SendPrivateMessage(string toUserId, string message)
        {
            string[] ticket = Ticket();
            if (ticket == null || string.IsNullOrEmpty(toUserId) || string.IsNullOrEmpty(message))
            {
                return false;
            }
            WELVALIA_MESSAGE m = new WELVALIA_MESSAGE();
            m.SENDER_USERID = ticket[0];
            m.RECEIVER_USERID = toUserId;
            // The content is HTML-encoded before saving, so the stored text, the pushed text and
            // the reminder all carry the encoded form; for example, "<b>" is stored as
            // "&lt;b&gt;".
            m.MESSAGE_CONTENT = HttpUtility.HtmlEncode(message);
            new bllChat().AddMessage(m);

            string time = m.SENDER_DATE.Value.ToShortTimeString();
            // Matches both directions: the recipient's windows open on the sender, and the
            // sender's own windows open on the recipient. A sender with two chat tabs therefore
            // sees the message in both.
            List<UserDetail> chats = ConnectedUsers.Where(x => x.ConnectionType == "Chat"
                && ((x.FromUserId == toUserId && x.ToUserId == ticket[0]) || (x.FromUserId == ticket[0] && x.ToUserId == toUserId))).ToList();
            foreach (UserDetail u in chats)
            {
                Clients.Client(u.ConnectionId).receivePrivateMessage(ticket[0], ticket[3], m.MESSAGE_CONTENT, time);
            }
            // Example: A writes to B while B has only the frame page open. chats then holds only
            // A's windows, so B gets a reminder linking to a chat window with A.
            if (!chats.Any(x => x.FromUserId == toUserId))
            {
                MessageAlert.RemindUserMessageNotify(toUserId, "新消息", ticket[3] + "：" + m.MESSAGE_CONTENT,
                    "../Hubs/chatWindow.aspx?ID=" + HttpUtility.UrlEncode(ticket[0]) + "&NAME=" + HttpUtility.UrlEncode(ticket[3]));
            }
            return true;
        }
    }
}
