/*
 * Code-behind for a page whose load handler does nothing and which declares only its form control.
 */
using System;
using System.Web;

namespace ALSAREL.Site.QMS
{
    public class MaterialRequre : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;


        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
