/*
 * Shows the objectId request value as the file panel's title, HTML-encoded so it renders as plain
 * text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using System.Web.Services;
using ALSAREL.Site.UserControls;

namespace ALSAREL.Site.WIS
{
    public partial class Archives :PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            PanelFile.Title = HttpUtility.HtmlEncode(Request["objectId"]);
        }
    }
}
