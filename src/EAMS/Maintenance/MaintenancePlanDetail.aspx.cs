/*
 * Shows the detail rows of one maintenance plan and saves the user's changes. The read handler
 * loads a DataTable for the PID request value, binds it, and pre-checks the rows whose FLAG is
 * "1". btnSave_Click takes the list posted in hdnJson, saves it under the current user's ID and
 * reloads the grid.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class MaintenancePlanDetail : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void LoadPlanDetail(object sender, StoreReadDataEventArgs e)
        {
            // Request["PID"] looks in the query string, form, cookies and server variables in
            // turn, and gives null if none has it.
            string pID = Request["PID"];
            bllMaintenance bllmain = new bllMaintenance();
            DataTable table = bllmain.GetMaintenancePlanDetail(pID);
            this.gpnlPlanDetail.GetStore().DataSource = table;
            this.gpnlPlanDetail.GetStore().DataBind();
            Ext.Net.CheckboxSelectionModel sm = this.gpnlPlanDetail.GetSelectionModel() as Ext.Net.CheckboxSelectionModel;
            for (int i = 0; i < table.Rows.Count; i++)
            {
                // Row index i doubles as the grid position, which holds because the store was just
                // bound from this same table in the same order; FLAG values 0, 1, 1 select grid
                // rows 1 and 2.
                if (table.Rows[i]["FLAG"].ToString() == "1")
                {
                    sm.SelectedRows.Add(new Ext.Net.SelectedRow(i));
                }
            }
            // Sends the selected rows collected above to the grid on the client.
            sm.UpdateSelection();
        }

        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            List<EAM_MAINTENANCE_DETAIL> lst = Ext.Net.JSON.Deserialize<System.Collections.Generic.List<EAM_MAINTENANCE_DETAIL>>(hdnJson.Text);
            bllMaintenance bllmain = new bllMaintenance();
            int result = bllmain.SaveMaintenancePlanDetail(lst, new PageBase.LoginUserInfo().UserID);
            // As on the plan page, only -1 means the save failed.
            if (result != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
                this.gpnlPlanDetail.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
    }
}
