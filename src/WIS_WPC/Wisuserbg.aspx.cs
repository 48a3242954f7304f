/*
 * Lists work records for the signed-in user, taken from the userinfo cookie, in the pgdinfo grid.
 * It does so on the first load and again whenever the store refreshes. Without the cookie the grid
 * is left unbound.
 */
using System;
using System.Data;
using ALSAREL.Core.Bussiness;
using Ext.Net;
using ALSAREL.Core.Model;
using System.Web;
using System.Web.Security;

namespace ALSAREL.Site.WIS_WPC
{
    public partial class Wisuserbg : System.Web.UI.Page
    {
      
        protected string userid;


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                if (Request.Cookies["userinfo"] != null)
                {
                    HttpCookie cook = Request.Cookies["userinfo"];
                    userid = HttpUtility.UrlDecode(cook.Values["userid"].ToString());

                    bllbg _bgbg = new bllbg();

                    Ext.Net.Store store2 = this.pgdinfo.GetStore();
                    DataTable dt = _bgbg.Getwisvbg(userid);
                    store2.DataSource = dt;
                    store2.DataBind();

                }
            }
        }
        //ext refresh
        protected void Wisbg(object sender, StoreReadDataEventArgs e)
        {
            // The cookie is read again because a field set during the first load does not carry
            // over to the page instance that serves the Ajax refresh.
            if (Request.Cookies["userinfo"] != null)
            {
                HttpCookie cook = Request.Cookies["userinfo"];
                userid = HttpUtility.UrlDecode(cook.Values["userid"].ToString());

                bllbg _bgbg = new bllbg();

                Ext.Net.Store store2 = this.pgdinfo.GetStore();
                DataTable dt = _bgbg.Getwisvbg(userid);
                store2.DataSource = dt;
                store2.DataBind();
            }
        }
    }
}
