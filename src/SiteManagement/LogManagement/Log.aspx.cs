/*
 * Code-behind for a page with an empty Page_Load, so the server adds no data of its own.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.SiteManagement.LogManagement
{
    public class Log : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
