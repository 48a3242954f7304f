/*
 * Code-behind for the error page; its form field and empty load handler add no behavior.
 */
using System;
using System.Web.UI;

namespace ALSAREL.Site
{
    public class Error : Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
