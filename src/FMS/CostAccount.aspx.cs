/*
 * Backs a page whose load handler does nothing, so the class adds no server-side behaviour beyond
 * its form.
 */
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.FMS;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;
using PeltaroWf.Helper;
using Ext.Net;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ALSAREL.Site.FMS
{
    public partial class CostAccount : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
