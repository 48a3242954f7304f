/*
 * An empty page class: its Page_Load does nothing and it declares only the form control.
 */
namespace ALSAREL.Site.WIS
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;

    public class TestHtml : PageBase
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
