/*
 * Lists devices in a grid, filtered by the classification and department held in hidden fields,
 * and deletes rows sent back from the client. LoadDeviceLedger feeds the grid's store. Delete
 * removes each chosen device by DEVICE_NO and reloads that store.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;

using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.FendeVelEAMS;

namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class DeviceLedger : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
            }
        }

        protected void LoadDeviceLedger(object sender, StoreReadDataEventArgs e)
        {
            bllDevice bll_Devie= new bllDevice();
            // A change to either hidden field takes effect only when the store is read again.
            List<EAM_DEVICE_INFO> li_DeviceInfo= bll_Devie.GetDeviceLedger(this.hdnDeviceClassification.Text, this.hdnDepartment.Text);
            Store store = this.gpnlDeviceLedger.GetStore();
            store.DataSource = li_DeviceInfo;
            store.DataBind();
        }

        [DirectMethod]
        public void Delete(string Values)
        {
            bllDevice bll_Devie= new bllDevice();
            // Values must be a JSON array of objects, each with a DEVICE_NO key, and a missing key
            // throws KeyNotFoundException. An empty array returns with no message or reload.
            Dictionary<string, string>[] pl = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (pl.Count() == 0)
            {
                return;
            }
            foreach (Dictionary<string, string> pm in pl)
            {
                bll_Devie.DeleteDevices(pm["DEVICE_NO"]);
            }
            ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "保存成功");
            this.gpnlDeviceLedger.GetStore().Reload();
        }
    }
}
