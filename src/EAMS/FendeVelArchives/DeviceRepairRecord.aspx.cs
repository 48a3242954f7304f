/*
 * Shows completed repair records in a grid whose store read event loads the full list from the
 * business layer and binds it; Page_Load does no work of its own.
 */
using System;
using System.Collections.Generic;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FendeVelEAMS;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;
using Tools = ALSAREL.Component.Tools.DotNetCode.CommonHelper;


namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class DeviceRepairRecord : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {

            }

        }

        /// <summary>
        /// Runs on each store read, including Reload calls, and binds every record with no paging
        /// or filter applied here.
        /// </summary>
        protected void LoadDeviceRepairRecord(object sender, StoreReadDataEventArgs e)
        {
            bllDevice objbllDevice = new bllDevice();
            List<EAMS_DEVICE_REPAIR_RECORD> DeviceRepairRecord = objbllDevice.GetDeviceRepairRecord();
            Store store = this.tpnlDeviceRepairRecord.GetStore();
            store.DataSource = DeviceRepairRecord;
            store.DataBind();
        }
   
    }
}
