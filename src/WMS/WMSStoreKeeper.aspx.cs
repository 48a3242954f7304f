/*
 * Binds the warehouse list to Store on a full page load and again on each store read. It then
 * fills the gpnl grid with the rows GetWarehouseId returns for one selection. On a store read the
 * selection comes from the StoreKeeperIds hidden field; on a client direct call it comes from the
 * id argument. Delete removes a record by kgy_id and shows a success alert.
 */
using ALSAREL.Core.Model;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;

namespace ALSAREL.Site.WMS
{
    public partial class WmsstoreKeeper : Page
    {
        Core.Bussiness.WMS.bllWms_Warehouse _bllWms_Warehouse = new Core.Bussiness.WMS.bllWms_Warehouse();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Ajax requests refresh the grid through the store read handler, so only a full page
            // load binds here.
            if (!X.IsAjaxRequest)
            {
                InitStore(null, null);
            }
        }

        protected void InitStore(object sender, StoreReadDataEventArgs e)
        {
            DataTable dt = _bllWms_Warehouse.GetWarehouse();
            Store.DataSource = dt;
            Store.DataBind();
        }

        protected void InitStoreKeeper_1(object sender, StoreReadDataEventArgs e)
        {
            DataTable dt = _bllWms_Warehouse.GetWarehouseId(StoreKeeperIds.Text);
            gpnl.GetStore().DataSource = dt;
            gpnl.GetStore().DataBind(); 
        }
        [DirectMethod]
        public void InitStoreKeeper(string id)
        {
            Core.Bussiness.WMS.bllWms_Warehouse _bllWms_Warehouse = new Core.Bussiness.WMS.bllWms_Warehouse();
            DataTable dt = _bllWms_Warehouse.GetWarehouseId(id);
            gpnl.GetStore().DataSource = dt;
            gpnl.GetStore().DataBind();
        }
        [DirectMethod()]
        public void Delete(string kgy_id)
        {
            _bllWms_Warehouse.Delete(kgy_id);
            X.Msg.Alert("提示", "删除成功！").Show();
        }
    }
}
