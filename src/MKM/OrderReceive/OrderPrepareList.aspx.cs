/*
 * Lists the current user's orders that are ready for preparation, as well as their recently issued
 * orders, and lets the user discard selected orders. Store read handlers load rows for
 * currentUser, and the recent grid is limited to the dfdStart to dfdEnd range that Page_Load fills
 * in by default.
 */
using System;
using System.Data;
using System.Web;

using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Model;

using Ext.Net;

namespace ALSAREL.Site.MKM.OrderReceive
{
    public partial class OrderPrepareList : System.Web.UI.Page
    {
        #region Action

        bllMarketOrder _bllMarketOrder = new bllMarketOrder();
        string currentUser = new PageBase.LoginUserInfo().UserID;//当前用户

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
                    // Same menu lookup as the other order pages, here for the OrderView2 sub-page;
                    // the value is empty when no menu row is found.
                    DataTable dt = bll.GetSubPageMenuID(Request["ID"].ToString(), "~/MKM/OrderReceive/OrderView2.aspx");
                    hidSubPageID.Text = dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "";
                }

                this.dfdStart.Value = DateTime.Today.AddMonths(-1);
                this.dfdEnd.Value = DateTime.Today;
            }
        }

        //绑定已确认订单
        protected void BindOrder(object sender, StoreReadDataEventArgs e)
        {
            sreOrder.DataSource = _bllMarketOrder.GetDesignCompletedListByUser(currentUser);
            sreOrder.DataBind();
        }

        //绑定已下达订单
        protected void BindRecentOrder(object sender, StoreReadDataEventArgs e)
        {
            // Dates are sent as yyyy-MM-dd strings, with the end moved to the following day so the
            // chosen end day is covered by a boundary at its next midnight.
            gpnlRecentOrder.GetStore().DataSource = _bllMarketOrder.GetUserPublishedProduceNoticeOrder(currentUser, Convert.ToDateTime(dfdStart.Value).ToString("yyyy-MM-dd"),
                Convert.ToDateTime(dfdEnd.Value).AddDays(1).ToString("yyyy-MM-dd"));
            gpnlRecentOrder.GetStore().DataBind();
        }
        
        //丢弃订单
        [DirectMethod]
        public void DiscardOrders()
        {
            RowSelectionModel sm = this.gpnlOrder.SelectionModel.Primary as RowSelectionModel;

            foreach (SelectedRow row in sm.SelectedRows)
            {
                // Sets status "0" on each selected order; the store is reloaded only once, after
                // the loop.
                _bllMarketOrder.UpdateStatus(row.RecordID, "0");
            }

            sreOrder.Reload();
        }
        #endregion
    }
}
