/*
 * Backs a page with two grids of order-detail rows. One grid's store loads rows in status "F2".
 * The other loads rows in whatever status bllBillConfirmProcess reports as following "F2". The
 * cancel event sends each selected design batch back through the workflow, then reloads both grids
 * so the rows show under their new status.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Ext.Net;
using ALSAREL.Core.Bussiness.MMS;
using System.Collections.Generic;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Model;
using System.Transactions;
using PeltaroWf.Engine.Core.Result;

namespace ALSAREL.Site.MMS
{
    public partial class BillConfirm : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void sreUnHandledOrder_ReadData(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            bllManufacture bll = new bllManufacture();
            List<MKM_ORDER_DETAIL_CUSTOM> unHandledDatasource = bll.GetMKMOrderConfirmByStatus("F2");
            sreUnHandledOrder.DataSource = unHandledDatasource;
            sreUnHandledOrder.DataBind();
        }

        protected void sreHandledOrder_ReadData(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            bllManufacture bll = new bllManufacture();
            bllBillConfirmProcess bllBill = new bllBillConfirmProcess();
            // The status is worked out again on every read, so this grid always matches the status
            // that btnCancel_Event passes as the current status.
            List<MKM_ORDER_DETAIL_CUSTOM> handledDatasource = bll.GetMKMOrderConfirmByStatus(bllBill.GetNextStatusCode("F2", null));
            sreHandledOrder.DataSource = handledDatasource;
            sreHandledOrder.DataBind();
        }

        [Ext.Net.DirectMethod]
        public void SplitOrder(string orderId)
        {
            bllManufacture bll = new bllManufacture();
            List<MKM_ORDER_DETAIL> detailList = new List<MKM_ORDER_DETAIL>();
            DataTable data = bll.GetOrderInfoById(orderId);
            foreach (DataRow dr in data.Rows)
            {
            }
        }

        protected void btnSubmit_Event(object sender, DirectEventArgs e)
        {
            string values = e.ExtraParams["Values"];
            Dictionary<string, string>[] updateRecords = JSON.Deserialize<Dictionary<string, string>[]>(values);
            // If the client posts an empty array such as "[]", the user sees an alert and nothing
            // else runs.
            if (updateRecords.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条需要保存的数据");
                return;
            }
            bllManufacture bll = new bllManufacture();
            foreach (Dictionary<string, string> r in updateRecords)
            {
                string orderId = r["ORDER_ID"];
                DataTable data = bll.GetOrderInfoById(orderId);
                foreach (DataRow dr in data.Rows)
                {
                }
            }



        }

        protected void btnCancel_Event(object sender, DirectEventArgs e)
        {
            string values = e.ExtraParams["Values"];
            Dictionary<string, string>[] updateRecords = JSON.Deserialize<Dictionary<string, string>[]>(values);
            if (updateRecords.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条数据");
                return;
            }

            // Set to true once any batch succeeds. With three batches where only one succeeds, the
            // success notice and reload still happen. If none succeed, nothing is shown.
            bool success = false;
            bllBillConfirmProcess bllBill = new bllBillConfirmProcess();
            foreach (Dictionary<string, string> r in updateRecords)
            {
                string batchId = r["DESIGN_BATCH_ID"];
                // The current status given is the one after "F2", which is the status of the
                // handled grid. int.Parse throws if the logged-in user number is not numeric.
                WfExecutedResult result = bllBill.SendBackBillConfirmProcess(batchId, int.Parse(new LoginUserInfo().UserNum), bllBill.GetNextStatusCode("F2", null));
                if (result.Status == WfExecutedStatus.Success)
                {
                    success = true;
                }
            }

            if (success)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "撤销成功");
                // Reloading each store runs its ReadData handler again, which queries the status
                // list afresh.
                gpnlHandledOrder.GetStore().Reload();
                gpnlUnHandledOrder.GetStore().Reload();
            }
        }
    }
}
