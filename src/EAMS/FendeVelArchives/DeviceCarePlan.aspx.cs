/*
 * Lists device care plans in a grid and deletes the plans a user selects. The grid store's read
 * event runs LoadDeviceCareClassify, which binds all plans returned by GetDeviceCarePlan. The
 * Delete DirectMethod receives the selected rows as a JSON array and removes each plan by its
 * GUID_ID. It then reports success and reloads the store, so the read handler runs again and the
 * grid is refreshed.
 */
using ALSAREL.Component.Tools.DotNetCode;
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
    public partial class DeviceCarePlan : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
            }
        }
        /// <summary>
        /// Binds every plan from GetDeviceCarePlan to the grid's store on each load and reload. The
        /// cast requires the business layer to return a List&lt;EAMS_DEVICE_CARE_PLAN&gt;.
        /// </summary>
        protected void LoadDeviceCareClassify(object sender, StoreReadDataEventArgs e)
        {
            bllDevice blldevice = new bllDevice();
            List<EAMS_DEVICE_CARE_PLAN> dtProLine = (List<EAMS_DEVICE_CARE_PLAN>)blldevice.GetDeviceCarePlan();
            Store tempproStore = this.tpnlDeviceCareClassify.GetStore();
            tempproStore.DataSource = dtProLine;
            tempproStore.DataBind();
        }
        [DirectMethod]
        public void Delete(String Values)
        {

            bllDevice blldevice = new bllDevice();
            //批量删除
            Dictionary<string, string>[] list = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            // When the array is empty, nothing is deleted, no message is shown and the store is
            // not reloaded.
            if (list.Count() == 0)
                return;
            foreach (Dictionary<string, string> item in list)
            {
                // Each row object must contain a GUID_ID key. A row without it throws
                // KeyNotFoundException and ends the loop, and deletions already made are kept.
                blldevice.DeleteDeviceCarePlans(item["GUID_ID"]);
            }
            //提示信息
            ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "删除成功");

            this.tpnlDeviceCareClassify.GetStore().Reload();
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
        }
    }
    public partial class DeviceCarePlan
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnFlag;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel tpnlDeviceCareClassify;
        protected global::Ext.Net.Store sreDeviceCareClassify;
    }
}
