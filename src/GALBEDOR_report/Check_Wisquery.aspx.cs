/*
 * Code-behind for a web page whose load handler does nothing. It holds only two static string
 * fields, userid and username.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Model;
using Ext.Net;
using Newtonsoft.Json.Linq;
using ALSAREL.Component.Tools.DotNetUI;
namespace ALSAREL.Site.GALBEDOR_report
{
    public partial class Check_Wisquery : System.Web.UI.Page
    {
        
        /// <summary>
        /// Because these fields are static, one value is shared by every request and user of the
        /// application rather than stored per page.
        /// </summary>
        public static string userid;
        public static string username;
        protected void Page_Load(object sender, EventArgs e)
        {
        }

               }
}
