/*
 * Code-behind for the PriceQueryShow page. Its Page_Load handler is empty, so nothing is loaded or
 * bound on the server and the page shows only its markup.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Component.Tools;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.PMS;
using Ext.Net;
using ALSAREL.Core.Bussiness.WFS;
using PeltaroWf.Engine.Core.Result;

namespace ALSAREL.Site.PMS
{
    public partial class PriceQueryShow : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
