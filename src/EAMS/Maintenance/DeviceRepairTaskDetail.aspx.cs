/*
 * Code-behind for a repair task detail page that holds a bllRepair instance but runs no code on
 * load.
 */
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Web.UI;

namespace ALSAREL.Site.EAMS.Maintenance
{

    public partial class DeviceRepairTaskDetail : System.Web.UI.Page
    {
        bllRepair _bllRepair = new bllRepair();

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }

}
