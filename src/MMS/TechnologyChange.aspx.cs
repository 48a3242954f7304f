/*
 * Web page whose load handler does nothing; it has no server-side behaviour.
 */
using ALSAREL.Core.Bussiness.MMS;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.MMS
{
    public partial class TechnologyChange : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
