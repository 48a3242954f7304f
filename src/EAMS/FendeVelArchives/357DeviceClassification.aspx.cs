/*
 * Shows the device classification list in a grid and deletes rows the client sends back. The
 * grid's store reads through LoadDeviceClassification. The Delete direct method reloads that store
 * after removing the chosen classifications.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;

using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.FendeVelEAMS;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Component.Tools.DotNetExcel;



namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class FendeVelDeviceClassification : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
            }
        }

        protected void LoadDeviceClassification(object sender, StoreReadDataEventArgs e)
        {
            bllDevice bll_Devie = new bllDevice();
            List<EAM_DEVICE_SORT> li_DeviceSort = bll_Devie.GetDeviceClassification();
            Store store = this.tpnlDeviceClassification.GetStore();
            store.DataSource = li_DeviceSort;
            store.DataBind();
        }

        [DirectMethod]
        public void Delete(string Values)
        {
            bllDevice bll_Devie = new bllDevice();
            // Values must be a JSON array of objects, each holding a SORT_ID key, and a missing
            // key throws KeyNotFoundException. An empty array returns at once without a message or
            // a reload.
            Dictionary<string, string>[] pl = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (pl.Count() == 0)
            {
                return;
            }
            foreach (Dictionary<string, string> pm in pl)
            {
                // Each SORT_ID is deleted with its own call, and the confirmation shows once,
                // after the loop.
                bll_Devie.DeleteDeviceClassifications(pm["SORT_ID"]);
            }
            ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "保存成功");
            this.tpnlDeviceClassification.GetStore().Reload();
        }
        protected void btnAdd_Click(object sender, EventArgs e)
        {

        }

    }
}
