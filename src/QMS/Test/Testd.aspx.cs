/*
 * Code-behind for a test page with an empty load handler. Its viewport and grid have no
 * server-side logic here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ext.Net;
using ALSAREL.Core.Bussiness.QMS;
using ALSAREL.Core.Model;

namespace ALSAREL.Site.QMS.Test
{
    public partial class Testd :System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
