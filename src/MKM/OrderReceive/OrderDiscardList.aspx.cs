/*
 * Lists the orders returned for status "0" in a grid. ActiveOrder, called from the client, sets
 * status "1" on each selected row's record id, shows a success box, and reloads the store.
 */
using System;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;

using ALSAREL.Core.Bussiness.MKM;
using System.Web.UI;

namespace ALSAREL.Site.MKM.OrderReceive
{
    public partial class OrderDiscardList : System.Web.UI.Page
    {
        private bllMarketOrder _bllMarketOrder = new bllMarketOrder();

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void BindOrder(object sender, StoreReadDataEventArgs e)
        {
            // The read arguments are ignored, so the whole result is bound.
            this.sreOrder.DataSource = _bllMarketOrder.GetTablesByStatus("0");
            this.sreOrder.DataBind();
        }

        [DirectMethod]
        public void ActiveOrder()
        {
            Ext.Net.RowSelectionModel sm = this.gpnlDiscardOrder.SelectionModel.Primary as Ext.Net.RowSelectionModel;
            // With no rows selected the loop does nothing, but the success message is still shown.
            foreach (Ext.Net.SelectedRow info in sm.SelectedRows)
            {
                this._bllMarketOrder.UpdateStatus(info.RecordID, "1");
            }
            ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>订单激活成功！</font>");
            this.sreOrder.Reload();
        }
    }
}
