/*
 * An empty page; its two static fields are shared by every request in the application rather than
 * held per user.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Ext.Net;
using ALSAREL.Core.Bussiness;

namespace ALSAREL.Site.WIS_report
{
    public partial class Wisquery : System.Web.UI.Page
    {
        public static string userid;
        public static string username;
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
