/*
 * Lists device repair applications in a grid and deletes the ones a user selects. The grid store's
 * read event runs LoadDeviceRepairApply, which binds the list from GetDeviceRepairApply. The
 * Delete DirectMethod receives the selected rows as a JSON array and deletes each one by its
 * GUID_ID. It then shows a message and reloads the store, so the read handler runs again.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FendeVelEAMS;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class DeviceRepairApply : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
            }
        }
        protected void LoadDeviceRepairApply(object sender, StoreReadDataEventArgs e)
        {
            bllDevice blldevice = new bllDevice();
            // The result is cast to List<EAMS_DEVICE_REPAIR_APPLY>, so any other return type
            // throws InvalidCastException before the store is bound.
            List<EAMS_DEVICE_REPAIR_APPLY> dtProLine = (List<EAMS_DEVICE_REPAIR_APPLY>)blldevice.GetDeviceRepairApply();
            Store tempproStore = this.tpnlDeviceRepairApply.GetStore();
            tempproStore.DataSource = dtProLine;
            tempproStore.DataBind();
        }
        [DirectMethod]
        public void Delete(String Values)
        {

            bllDevice blldevice = new bllDevice();
            //批量删除
            Dictionary<string, string>[] list = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            // With an empty selection nothing is deleted and the grid is not reloaded.
            if (list.Count() == 0)
                return;
            foreach (Dictionary<string, string> item in list)
            {
                // Each row object must contain GUID_ID. A row without it throws
                // KeyNotFoundException, and rows already deleted stay deleted.
                blldevice.DeleteDeviceRepairApplys(item["GUID_ID"]);
            }
            //提示信息
            ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "删除成功");

            // Reloading fires the store's read event, which runs LoadDeviceRepairApply again and
            // shows the remaining applications.
            this.tpnlDeviceRepairApply.GetStore().Reload();
        }
    }
    public partial class DeviceRepairApply
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnFlag;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel tpnlDeviceRepairApply;
        protected global::Ext.Net.Store sreDeviceClassification;
    }
}
