/*
 * Shows device care records in a grid: the store's read event runs LoadDeviceLedger, which binds
 * the DataTable from GetDeviceCareRecord to the grid's store.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FendeVelEAMS;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;
using Ext.Net;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class DeviceCareRecord : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
            }
        }

        /// <summary>
        /// Runs on each store load or reload and binds every row GetDeviceCareRecord returns; no
        /// filtering or paging is done in this method.
        /// </summary>
        protected void LoadDeviceLedger(object sender, StoreReadDataEventArgs e)
        {
            bllDevice blldevice = new bllDevice();

            System.Data.DataTable dt = blldevice.GetDeviceCareRecord();
            Store gpnlStore = this.gpnlDeviceCareTask.GetStore();
            gpnlStore.DataSource = dt;
            gpnlStore.DataBind();
        }
    }
    public partial class DeviceCareRecord
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnDeviceClassification;
        protected global::Ext.Net.Hidden hdnDepartment;
        protected global::Ext.Net.GridPanel gpnlDeviceCareTask;
        protected global::Ext.Net.Store sreDeviceLedger;
        protected global::Ext.Net.Model mdlDeviceLedger;
    }
}
