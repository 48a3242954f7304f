/*
 * Backs a page derived directly from System.Web.UI.Page, not PageBase, with an empty load handler.
 * The sign-out steps themselves live in Default's btnLogout_Click.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools;
using ALSAREL.Site;


using Ext.Net;

namespace ALSAREL.Site.Frame
{
    public partial class SignOut : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
