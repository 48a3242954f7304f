/*
 * Opens a chat window between the logged-in user and the user given by the ID and NAME query
 * parameters. The first load stores both users' ids and names in hidden fields. It then renders
 * today's messages into divMessage and queues the client scrollBottom function to show the newest
 * message. The scrollBottom DirectMethod lets client script set the receive panel's vertical
 * scroll position.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using ALSAREL.Core.Bussiness;
using Ext.Net;

namespace ALSAREL.Site.Hubs
{
    public partial class chatWindow : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                hdUserId.Text = new LoginUserInfo().UserID;
                hdUserName.Text = new LoginUserInfo().UserName;
                // ID and NAME must be in the request; a missing one makes ToString throw.
                hdToUserId.Text = Request["ID"].ToString();
                hdToUserName.Text = Request["NAME"].ToString();
                this.BindData();
            }
        }

        /// <summary>
        /// 读取聊天记录
        /// </summary>
        protected void BindData()
        {
            bllChat sc = new bllChat();
            // Only today's messages are loaded, with the date passed as yyyy-MM-dd.
            DataTable dt = sc.GetHistoryMessageByDate(hdUserId.Text,hdToUserId.Text,DateTime.Now.ToString("yyyy-MM-dd"));
            foreach (DataRow dr in dt.Rows)
            {
                // The partner's messages get class 'sender' with a left triangle; all others get
                // 'receiver' with a right triangle. Names and content are HTML-encoded, and only
                // the short time is shown.
                if (dr["sender_userid"].ToString() == hdToUserId.Text)
                {
                    string strsend = HttpUtility.HtmlEncode(dr["message_content"].ToString());
                    string strdiv = "<div class='sender'>" +
                        "<div><span>" + HttpUtility.HtmlEncode(hdToUserName.Text) + " " + DateTime.Parse(dr["sender_date"].ToString()).ToShortTimeString() + "</span>" +
                        "</div>" +
                        "<div>" +
                        "<div class='left_triangle'></div>" +
                        "<span>" + strsend + "</span>" +
                        "</div></div>";
                    this.divMessage.InnerHtml += strdiv;
                }
                else
                {
                    string strreceiver = HttpUtility.HtmlEncode(dr["message_content"].ToString());
                    string strdiv = "<div class='receiver'>" +
                        "<div>" +
                        "<span>" + HttpUtility.HtmlEncode(hdUserName.Text) + " " + DateTime.Parse(dr["sender_date"].ToString()).ToShortTimeString() + "</span>" +
                        "</div><div>" +
                        "<div class='right_triangle'></div>" +
                        "<span>" + strreceiver + "</span>" +
                        "</div></div>";
                    this.divMessage.InnerHtml += strdiv;
                }
            }

            // Queued after divMessage is filled, so the client scroll runs once the content is in
            // place.
            X.Js.AddScript("scrollBottom();");
        }

        /// <summary>
        /// Called from client script with a pixel offset, which it applies as panelReceive's
        /// vertical scroll position.
        /// </summary>
        [DirectMethod]
        public void scrollBottom(int height)
        {
            this.panelReceive.SetScrollY(height);
        }
    }
}
