/*
 * Reads the user's id, number and name from the "userinfo" cookie on every load. It also offers a
 * logout DirectMethod that signs out of forms authentication, clears the session, logs the event
 * and redirects to login.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;

namespace ALSAREL.Site.WIS_WPC
{
    public partial class Bglogin : System.Web.UI.Page
    {
        protected string userid;
        protected string usernum;
        protected string username;
        protected void Page_Load(object sender, EventArgs e)
        {
            // When the cookie exists, each of its three sub-keys must be present; a missing one
            // makes ToString throw.
            if (Request.Cookies["userinfo"] != null)
            {
                HttpCookie hc = Request.Cookies["userinfo"];
                userid = System.Web.HttpUtility.UrlDecode(hc.Values["userid"].ToString());
                usernum = System.Web.HttpUtility.UrlDecode(hc.Values["usernum"].ToString());
                username = System.Web.HttpUtility.UrlDecode(hc.Values["username"].ToString());

            }
        }

        [Ext.Net.DirectMethod]
        public void btnLogout_Click()
        {
            // Any exception is swallowed here, including the one Response.Redirect raises when it
            // ends the request.
            try
            {
                FormsAuthentication.SignOut();
                Session.Clear();
                // userid comes from the cookie that Page_Load read during this same request.
                PageBase.WriteLog("WELVALIA", "../WIS_WPC/login.aspx", 202, "用户注销", userid);
                Response.Redirect("login.aspx");


            }
            catch { }
        }
    }
}
