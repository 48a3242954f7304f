/*
 * Runs the maintenance record page. The department tree is filled only on the first, non-Ajax
 * request. Two store read handlers fetch records for the hdnDepartment value and the current
 * user's ID, and each binds them to its own grid.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Data;
using System.Web;
using System.Web.UI;

namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class MaintenanceRecord : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Ajax callbacks skip the tree build, so the nodes are added once, at first render.
            if (!X.IsAjaxRequest)
            {
                InitDepartment();
            }
        }

        private void InitDepartment()
        {
            ALSAREL.Core.Bussiness.EAMS.bllDeviceClassification blldv = new ALSAREL.Core.Bussiness.EAMS.bllDeviceClassification();
            blldv.InitDepartmentTree(this.tpnlInstitution.Root);
        }

        protected void LoadMaintenanceList(object sender, StoreReadDataEventArgs e)
        {
            bllMaintenance bllmain = new bllMaintenance();
            DataTable table = bllmain.GetMaintenanceRecord(hdnDepartment.Text, new PageBase.LoginUserInfo().UserID);
            this.gpnlMaintenanceList.GetStore().DataSource = table;
            this.gpnlMaintenanceList.GetStore().DataBind();
        }

        protected void LoadMaintenanceRecord(object sender, StoreReadDataEventArgs e)
        {
            bllMaintenance bllmain = new bllMaintenance();
            // Same query with the same arguments as LoadMaintenanceList, so both grids receive the
            // same table.
            DataTable table = bllmain.GetMaintenanceRecord(hdnDepartment.Text, new PageBase.LoginUserInfo().UserID);
            this.gpnlMaintenanceRecord.GetStore().DataSource = table;
            this.gpnlMaintenanceRecord.GetStore().DataBind();
        }
    }
}
