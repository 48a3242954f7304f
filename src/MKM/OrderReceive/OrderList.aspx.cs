/*
 * Shows the current user's new orders and recent orders in two grids, and lets the user delete or
 * deliver orders and open workflow views. Store read handlers load rows for currentUser, and the
 * recent grid is limited to the dfdStart to dfdEnd range that Page_Load fills in by default.
 * Methods called from the client change orders and then reload the stores.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Ext.Net;

using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.MKM.OrderReceive
{
    public partial class OrderList : PageBase
    {
        #region Action

        bllMarketOrder _bllMarketOrder = new bllMarketOrder();
        /// <summary>
        /// Read once when the page object is built, so every handler in this request works for the
        /// same user.
        /// </summary>
        string currentUser = new PageBase.LoginUserInfo().UserID;//当前用户
        bllOrderDesignProcess _bllOrderDesignProcess = new bllOrderDesignProcess();
        bllProduceNoticeProcess _bllProduceNoticeProcess = new bllProduceNoticeProcess();

        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                //获取查看页面菜单ID
                if (Request["ID"] != null)
                {
                    bllMenu bll = new bllMenu();
                    // Finds the menu ID of the order edit sub-page under the menu named by the ID
                    // query value; an empty string is stored when no row comes back.
                    DataTable dt = bll.GetSubPageMenuID(Request["ID"].ToString(), "~/MKM/OrderReceive/OrderEdit.aspx");
                    hidOrderEditPageID.Text = dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "";
                }

                this.dfdStart.Value = DateTime.Today.AddMonths(-1);
                this.dfdEnd.Value = DateTime.Today;
            }
        }

        //绑定已确认订单
        protected void BindNewOrder(object sender, StoreReadDataEventArgs e)
        {
            sreNewOrder.DataSource = _bllMarketOrder.GetNewListByUser(currentUser);
            sreNewOrder.DataBind();
        }

        //绑定已发货订单
        protected void BindRecentOrder(object sender, StoreReadDataEventArgs e)
        {
            // The end date is passed as the start of the following day, so an end day D becomes
            // midnight of D+1 and orders made at any time on D can still fall before it.
            gpnlRecentOrder.GetStore().DataSource = _bllMarketOrder.GetUserRecentOrder(currentUser, Convert.ToDateTime(dfdStart.Value),
                Convert.ToDateTime(dfdEnd.Value).AddDays(1));
            gpnlRecentOrder.GetStore().DataBind();
        }

        //删除订单
        [DirectMethod]
        public void DeleteOrders()
        {
            RowSelectionModel sm = this.gpnlNewOrder.SelectionModel.Primary as RowSelectionModel;

            foreach (SelectedRow row in sm.SelectedRows)
            {
                // Only ORDER_ID is set, taken from the selected row's record ID, so the delete is
                // keyed on that value alone.
                MKM_ORDER order = new MKM_ORDER { ORDER_ID = row.RecordID };
                _bllMarketOrder.Delete(order);
            }

            sreNewOrder.Reload();
        }

        //发货
        [DirectMethod]
        public void Delivery(string orderId)
        {
            DataTable dt = _bllMarketOrder.GetDetails(orderId);
            List<MKM_ORDER_ACCESSORY> accessoryList = _bllMarketOrder.GetAccessories(orderId);

            // The order of checks matters: any detail row refuses delivery even when accessories
            // exist, and only an order with no details and at least one accessory reaches the flag
            // update.
            if (dt.Rows.Count > 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>有需要生产的产品，不能直接发货！</font>");
            }
            else if (accessoryList.Count == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>没有任何物品，请先添加备件！</font>");
            }
            else
            {
                _bllMarketOrder.UpdateStartFlag(orderId, 4);

                this.sreNewOrder.Reload();
                this.gpnlRecentOrder.GetStore().Reload();
            }
        }

        /// <summary>
        /// Looks up the design process for the orderId sent with the event; when one exists the
        /// client is told to run ViewProcess with its instance ID, otherwise an alert is shown.
        /// </summary>
        protected void XX(object sender, DirectEventArgs e)
        {
            //获取当前链接的方式（按钮）
            string commandName = e.ExtraParams["commandName"];
            string orderId = e.ExtraParams["orderId"];
            var process = _bllOrderDesignProcess.GetProcess(orderId);
            if (process != null)
            {
                var processInstanceId = process.PROCESSINSTANCEID;
                X.AddScript("ViewProcess('" + processInstanceId.ToString() + "');");
            }
            else ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>没查询到该流程！</font>");
        }
        protected void XX2(object sender, DirectEventArgs e)
        {
            //获取当前链接的方式（按钮）
            string commandName = e.ExtraParams["commandName"];
            string orderId = e.ExtraParams["orderId"];
            // Same flow as XX, but the process is looked up among the produce notice records.
            var process = _bllProduceNoticeProcess.GetProcess(orderId);
            if (process != null)
            {
                var processInstanceId = process.PROCESSINSTANCEID;
                X.AddScript("ViewProcess('" + processInstanceId.ToString() + "');");
            }
            else ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>没查询到该流程！</font>");
        }
        #endregion
    }
}
