/*
 * Page with an empty load handler; its static userid and username fields are shared by every
 * request in the application domain.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
namespace ALSAREL.Site.GALBEDOR_report
{
    public class Wisquery : System.Web.UI.Page
    {
        public static string userid;
        public static string username;
        protected void Page_Load(object sender, EventArgs e)
        {

        }

    }
}
