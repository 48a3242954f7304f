/*
 * Shows the chat history between the logged-in user and toUserId, either for one day or filtered
 * by keyword. Both binding methods get rows from bllChat and look up the partner's display name
 * through bllUserManage. They rebuild panelMsg's HTML from scratch, one block per message, with
 * class 'sender' when the partner wrote it and 'receiver' otherwise. On first load the date field
 * is set to now and the day view is bound. The previous and next buttons shift the date by one
 * day, and a change of the date field rebinds the view.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using System.Data;
using ALSAREL.Core.Bussiness;

namespace ALSAREL.Site.Hubs
{
    public partial class chatHistoryUser : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {

                // Only sets the field; BindMsgByDate reads its date from the posted MSG_DATE
                // value, not from this control.
                dfMsg.SetValue(DateTime.Now.ToString());
                this.BindMsgByDate();
            }
        }

        

        protected void btnPreviousDate_DirectClick(object sender, DirectEventArgs e)
        {
            // Parses the posted MSG_DATE and moves the field back one day; a missing or
            // unparseable value throws. No binding happens in this handler.
            dfMsg.SetValue(DateTime.Parse(Context.Request["MSG_DATE"].ToString()).AddDays(-1).ToString());
        }

        protected void btnNextDate_DirectClick(object sender, DirectEventArgs e)
        {
            // Same as the previous-day handler but moves the date forward one day.
            dfMsg.SetValue(DateTime.Parse(Context.Request["MSG_DATE"].ToString()).AddDays(1).ToString());
        }

        

        /// <summary>
        /// 关键词搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_DirectClick(object sender, DirectEventArgs e)
        {
            // Uses the posted MSG_CONTENT as the keyword.
            this.BindMsgByContent();
            
        }

        /// <summary>
        /// 日期历史信息
        /// </summary>
        protected void BindMsgByDate()
        {
            string msgDate = "";
            // If MSG_DATE is missing or not a date, the method returns before panelMsg is cleared,
            // so the panel keeps its current content. A valid value is normalised to yyyy-MM-dd
            // for the query.
            try
            {
                msgDate = DateTime.Parse(Context.Request["MSG_DATE"].ToString()).
                    ToString("yyyy-MM-dd");
            }
            catch
            {
                return;
            }       
            
            string fromUserId = new LoginUserInfo().UserID;
            string fromUserName = new LoginUserInfo().UserName;
            string toUserId = Context.Request["toUserId"].ToString();
            string toUserName = Context.Request["toUserName"].ToString();
            bllChat bchat = new bllChat();
            DataTable dt = bchat.GetHistoryMessageByDate(fromUserId, toUserId, msgDate);
            bllUserManage bllUM = new bllUserManage();
            // The name from the request is replaced by the stored USER_NAME; Rows[0] requires the
            // id to exist, and an unknown id throws.
            toUserName = bllUM.GetUserByUID(toUserId).Rows[0]["USER_NAME"].ToString();
            // Cleared before appending so a rebind replaces, rather than extends, the previous
            // result.
            this.panelMsg.Html = "";
            foreach (DataRow dr in dt.Rows)
            {                
                // A row counts as the partner's when sender_userid equals toUserId; every other
                // row is shown under the logged-in user's name.
                if (dr["sender_userid"].ToString() == toUserId)
                {
                    string strsend = dr["message_content"].ToString();
                    // The sender_date value is parsed and formatted again with the current
                    // culture's full date and time.
                    string strdiv = "<div class='divHistory'><div class='sender'>" +
                        "<span>" + toUserName + " " + DateTime.Parse(dr["sender_date"].ToString()).ToString() + "</span>" +
                        "</div><div>" +
                        "<div ></div>" +
                        "<span>" + HttpUtility.HtmlEncode(strsend) + "</span>" +
                        "</div></div>";
                    this.panelMsg.Html = this.panelMsg.Html + strdiv;
                }
                else
                {
                    string strreceiver = dr["message_content"].ToString();
                    // Rows not sent by the partner go into a 'receiver' block labelled with the
                    // logged-in user's name.
                    string strdiv = "<div class='divHistory'><div class='receiver'>" +
                        "<span>" + fromUserName + " " + DateTime.Parse(dr["sender_date"].ToString()).ToString() + "</span>" +
                        "</div><div>" +
                        "<div></div>" +
                        "<span>" + strreceiver + "</span>" +
                        "</div></div>";
                    this.panelMsg.Html = this.panelMsg.Html + strdiv;
                }
            }
        }

        /// <summary>
        /// 关键词信息
        /// </summary>
        protected void BindMsgByContent()
        {
            // Unlike the date view there is no guard here: a missing toUserId or MSG_CONTENT
            // throws at ToString.
            string fromUserId = new LoginUserInfo().UserID;
            string fromUserName = new LoginUserInfo().UserName;
            string toUserId = Context.Request["toUserId"].ToString();
            string toUserName = Context.Request["toUserName"].ToString();          
            string MSG_CONTENT = Context.Request["MSG_CONTENT"].ToString();           

            bllChat bchat = new bllChat();
            // The history query is filtered by the keyword; the rows are then rendered in the same
            // layout as the day view.
            DataTable dt = bchat.GetHistoryMessageByContent(fromUserId, toUserId, MSG_CONTENT);
            bllUserManage bllUM = new bllUserManage();
            toUserName = bllUM.GetUserByUID(toUserId).Rows[0]["USER_NAME"].ToString();
            this.panelMsg.Html = "";
            foreach (DataRow dr in dt.Rows)
            {                
                if (dr["sender_userid"].ToString() == toUserId)
                {
                    string strsend = dr["message_content"].ToString();
                    string strdiv = "<div class='divHistory'><div class='sender'>" +
                        "<span>" + toUserName + " " + DateTime.Parse(dr["sender_date"].ToString()).ToString() + "</span>" +
                        "</div><div>" +
                        "<div ></div>" +
                        "<span>" + HttpUtility.HtmlEncode(strsend) + "</span>" +
                        "</div></div>";
                    this.panelMsg.Html = this.panelMsg.Html + strdiv;
                }
                else
                {
                    string strreceiver = dr["message_content"].ToString();
                    string strdiv = "<div class='divHistory'><div class='receiver'>" +
                        "<span>" + fromUserName + " " + DateTime.Parse(dr["sender_date"].ToString()).ToString() + "</span>" +
                        "</div><div>" +
                        "<div ></div>" +
                        "<span>" + HttpUtility.HtmlEncode(strreceiver) + "</span>" +
                        "</div></div>";
                    this.panelMsg.Html = this.panelMsg.Html + strdiv;
                }
            }
        }



        /// <summary>
        /// Any change to the date field rebinds the day view from the posted MSG_DATE.
        /// </summary>
        protected void dfMsg_DirectChange(object sender, DirectEventArgs e)
        {
            this.BindMsgByDate();
        }
    }
}
