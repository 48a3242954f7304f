/*
 * Reads the userinfo2 cookie written by login.aspx and URL-decodes its user id and name into
 * public fields for the page markup. Both fields stay null when the cookie is absent.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.WIS_pad
{
    public partial class Checklogin : Page
    {
        public string userid;
        public string username;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.Cookies["userinfo2"] != null)
            {
                HttpCookie userinfo = Request.Cookies["userinfo2"];
                userid = HttpUtility.UrlDecode(userinfo.Values["userid"].ToString());
                username = HttpUtility.UrlDecode(userinfo.Values["username"].ToString());
            }
        }
    }
}
