/*
 * Lists repair types in a grid and deletes selected ones. The store read event binds the full
 * list. The Delete direct method takes a JSON array of row objects, deletes each by its REPAIR_ID,
 * then shows one message and reloads the grid.
 */
using System;
using System.Collections.Generic;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FendeVelEAMS;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;
using Tools = ALSAREL.Component.Tools.DotNetCode.CommonHelper;
using System.Linq;

namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class DeviceRepairType : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
               
            }

        }

        protected void LoadDeviceRepairType(object sender, StoreReadDataEventArgs e)
        {
            bllDevice objbllDevice = new bllDevice();
            List<EAMS_DEVICE_REPAIR_TYE> DeviceRepairType = objbllDevice.GetDeviceRepairType();
            Store store = this.tpnlDeviceRepairType.GetStore();
            store.DataSource = DeviceRepairType;
            store.DataBind();
        }
        [DirectMethod]
        public void Delete(string Values)
        {
            bllDevice objbllDevice = new bllDevice();
            Dictionary<string, string>[] dict = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            // An empty array returns at once with no message or reload; every object must carry a
            // REPAIR_ID key, or the dictionary lookup throws.
            if (dict.Count() == 0) return;
            foreach (Dictionary<string, string> item in dict)
            {
                objbllDevice.DeleteDeviceRepairTypes(item["REPAIR_ID"]);
            }
            ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "保存成功");
            this.tpnlDeviceRepairType.GetStore().Reload();
        }
    }
}
