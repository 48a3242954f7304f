/*
 * Lists the current user's recent orders between two dates and opens the design or production
 * process diagram for a chosen order. Page_Load defaults the range to the last month,
 * BindRecentOrder reads it, and XX and XX2 each look up one workflow process by order ID and call
 * the client-side ViewProcess with its instance ID.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Ext.Net;

using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Model;
using ALSAREL.Component.Configuration;
using ALSAREL.Core.Bussiness;
using ALSAREL.Site.UserControls;
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Bussiness.WFS;

namespace ALSAREL.Site.MKM.OrderReceive
{
    public partial class OrderInformationQuery : PageBase
    {
        bllMarketOrder _bllMarketOrder = new bllMarketOrder();
        bllOrderDesignProcess _bllOrderDesignProcess = new bllOrderDesignProcess();
        bllProduceNoticeProcess _bllProduceNoticeProcess = new bllProduceNoticeProcess();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // Set only on the first load, so later store reads use whatever range the user
                // picked.
                dfdEnd.Value = DateTime.Today;
                dfdStart.Value = DateTime.Today.AddMonths(-1);
            }
        }

        //历史订单
        protected void BindRecentOrder(object sender, StoreReadDataEventArgs e)
        {
            // One day is added to the end date so records from anywhere in the chosen end day fall
            // inside the range.
            gpnlRecentOrder.GetStore().DataSource = _bllMarketOrder.GetUserRecentOrder(Convert.ToDateTime(dfdStart.Value), Convert.ToDateTime(dfdEnd.Value).AddDays(1));
            gpnlRecentOrder.GetStore().DataBind();
        }

        /// <summary>
        /// 查看设计流程图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void XX(object sender, DirectEventArgs e)
        {
            string commandName = e.ExtraParams["commandName"];
            string orderId = e.ExtraParams["orderId"];
            // Looks up the design process for the order; with no match a message is shown and no
            // script runs.
            var proRefer = _bllOrderDesignProcess.GetProcess(orderId);
            if (proRefer != null)
            {
                int processId = proRefer.PROCESSINSTANCEID;
                // Sends the process instance ID to the client script that shows the diagram.
                X.AddScript("ViewProcess('" + processId.ToString() + "');");
            }
            else
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>没查询到该流程！</font>");
        }

        /// <summary>
        /// 查看生产流程图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void XX2(object sender, DirectEventArgs e)
        {
            string commandName = e.ExtraParams["commandName"];
            string orderId = e.ExtraParams["orderId"];
            // Same flow as XX, but it looks up the production notice process instead.
            var proRefer = _bllProduceNoticeProcess.GetProcess(orderId);
            if (proRefer != null)
            {
                int processId = proRefer.PROCESSINSTANCEID;
                X.AddScript("ViewProcess('" + processId.ToString() + "');");
            }
            else
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>没查询到该流程！</font>");
        }
    }
}
