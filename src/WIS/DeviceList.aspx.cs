/*
 * Device browser. The first non-Ajax load builds the device classification tree under the tree
 * panel's root. The device store's read handler loads the devices for the sort id in hdnSort_Id,
 * reading that field on each store read.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness.EAMS;
using Ext.Net;

namespace ALSAREL.Site.WIS
{
    public partial class DeviceList : System.Web.UI.Page
    {
        private bllDevice _bllDevice = new bllDevice();
        private bllDeviceClassification _bllDeviceClassification = new bllDeviceClassification();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                this.InitDeviceSortTree();
            }
        }

        private void InitDeviceSortTree()
        {
            _bllDeviceClassification.InitDeviceClassificationTree(treePanelDEVICE_SORT.Root);
        }

        protected void LoadDeviceinfo(object sender, StoreReadDataEventArgs e)
        {
            // An empty hdnSort_Id is passed to GetDeviceBySort_Id as it is.
            System.Data.DataTable dt = _bllDevice.GetDeviceBySort_Id(hdnSort_Id.Text);
            DeviceStore.DataSource = dt;
            DeviceStore.DataBind();
        }
    }
}
