/*
 * Code-behind for a page that derives directly from System.Web.UI.Page rather than PageBase. Its
 * Page_Load handler is empty, so the server adds nothing of its own when this page loads.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Ext.Net;

using ALSAREL.Component.Tools;
using ALSAREL.Component.Data;
using ALSAREL.Component.Configuration;
using System.Web.Configuration;
using ALSAREL.Component.Tools.DotNetUI;

using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WMS;

using ALSAREL.Core.Bussiness.Sync;

using ALSAREL.Component.Tools.ToolsModel.ApiModel;
using Newtonsoft.Json;

namespace ALSAREL.Site.WMS
{
    public partial class productionprint : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
