/*
 * Loads the device spot-check table from bllDeviceSpotCheck and binds it to the grid's store, on
 * every page load and again whenever the store asks to read data.
 */
using ALSAREL.Core;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.EAMS;


using System;
using System.Data;

using Ext.Net;
namespace ALSAREL.Site.EAMS.Archives
{
    public partial class DeviceSpotCheck : PageBase
    {
        bllDeviceSpotCheck _bllDeviceSpotCheck = new bllDeviceSpotCheck();
        protected void Page_Load(object sender, EventArgs e)
        {
            BindData();
        }


        protected void InitDeviceSpotCheck(object sender, StoreReadDataEventArgs e)
        {
            BindData();
        }
        public void BindData()//绑定参数数据
        {
            // The whole table is fetched each time; this code applies no paging or filter.
            DataTable dt = this._bllDeviceSpotCheck.GetDeviceSpotCheck();
            Store store = this.gpnlDeviceSpotCheck.GetStore();
            store.DataSource = dt;
            store.DataBind();

        }

        protected void SaveDeviceSpotCheck_Click(object sender, DirectEventArgs e)
        {

        }


    }
}
