/*
 * Page_Load does nothing, so the page renders only its markup.
 */
using System;
using System.Web.Security;

namespace ALSAREL.Site.FMS
{
    public partial class Welcome : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
