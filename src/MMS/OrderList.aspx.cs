/*
 * Lists the current user's market orders within a date range, which defaults to the last month.
 * BindRecentOrder fills the grid store on the first load and again whenever the store asks for
 * data.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Web.UI;

namespace ALSAREL.Site.MMS
{
    public partial class OrderList : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Ext.Net.X.IsAjaxRequest)
            {
                dfdStart.Value = DateTime.Today.AddMonths(-1);
                dfdEnd.Value = DateTime.Today;
                BindRecentOrder(null, null);
            }
        }
        /// <summary>
        /// 绑定最近一段时间订单
        /// </summary>
        protected void BindRecentOrder(object sender, StoreReadDataEventArgs e)
        {
            // Adds a day to the end date so that orders made during the chosen end day fall inside
            // the range.
            gpnlRecentOrder.GetStore().DataSource = _bllMarketOrder.GetMmsRecentOrder(
                Convert.ToDateTime(dfdStart.Value), Convert.ToDateTime(dfdEnd.Value).AddDays(1), currentUser);
            gpnlRecentOrder.GetStore().DataBind();
        }
        /// <summary>
        /// Field initializers run when the page object is built, so the user number is read before
        /// Page_Load.
        /// </summary>
        public string currentUser = new PageBase.LoginUserInfo().UserNum;
        #region 初始化数据
        /// <summary>
        /// 初始化业务对象
        /// </summary>
        private bllMarketOrder _bllMarketOrder = new bllMarketOrder();
        #endregion
    }
}
