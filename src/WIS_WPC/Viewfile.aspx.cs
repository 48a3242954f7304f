/*
 * Redirects to the path query value, but only when it is a local path.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness;

namespace ALSAREL.Site.WIS_WPC
{
    public partial class Viewfile : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            bllpgdbg pgd = new bllpgdbg();
            string path = Request.QueryString["path"];            
            Uri absolute;
            // Stops without redirecting when the path is empty or an absolute URI not beginning
            // with "/". It also stops for values beginning with "//", "\" or "/\".
            if (string.IsNullOrEmpty(path) || (Uri.TryCreate(path, UriKind.Absolute, out absolute) && !path.StartsWith("/"))
                || path.StartsWith("//") || path.StartsWith("\\") || path.StartsWith("/\\"))
            {
                return;
            }
            Response.Redirect(path);
           
        }
    }
}
