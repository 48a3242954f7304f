/*
 * Runs the production storage screen, where rows waiting to be stored and rows stored within a
 * date range are shown in two Ext.NET stores. The user's selected rows arrive as JSON in hidJson,
 * and two direct methods either store them or cancel their storage. Both methods first look up the
 * manufacturing process status of the first row's order. Storing goes ahead only at status J8, and
 * cancelling only at the status that follows J8. After a successful save or cancel, the order's
 * process is moved forward or back and both grids reload, so rows move between the lists.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.MMS;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Bussiness.WMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Data;

namespace ALSAREL.Site.WMS
{
    /// <summary>
    /// ProductStorage 的摘要说明。
    /// </summary>
    public partial class ProductStorage : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The defaults are set only on the first request, so postbacks keep the dates the user
            // picked. The range runs from the first day of the current month to today.
            if (!Page.IsPostBack)
            {
                this.dfStart.Text = DateTime.Now.ToString("yyyy-MM-01");
                this.dfEnd.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Store read handler for the waiting list; it takes no filter and uses nothing from e.
        /// </summary>
        protected void LoadNeedStorageList(object sender, StoreReadDataEventArgs e)
        {
            bllStorage bllStorage = new bllStorage();
            DataTable dt = bllStorage.GetProductionNeedStorageList();

            this.sreNeedStorageList.DataSource = dt;
            this.sreNeedStorageList.DataBind();
        }

        protected void LoadCompleteStorageList(object sender, StoreReadDataEventArgs e)
        {
            bllStorage bllStorage = new bllStorage();
            // Both fields are parsed again and reformatted to yyyy-MM-dd; text that does not parse
            // throws before the query runs.
            string startDate = DateTime.Parse(this.dfStart.Text).ToString("yyyy-MM-dd");
            string endDate = DateTime.Parse(this.dfEnd.Text).ToString("yyyy-MM-dd");

            DataTable dt = bllStorage.GetCompleteProductionStorageList(startDate, endDate);

            this.sreCompleteStorageList.DataSource = dt;
            this.sreCompleteStorageList.DataBind();
        }

        [DirectMethod]
        public void SaveStorageInfo()
        {
            bllStorage bllStorage = new bllStorage();
            bllManufactureProcess bllMP = new bllManufactureProcess();

            string json = this.hidJson.Value.ToString();
            // Every posted row is treated as part of one order: only item[0] drives the status
            // check and the process step, and an empty list throws before anything is saved.
            var item = JSON.Deserialize<System.Collections.Generic.List<WMS_STORAGE>>(json);
            // When the status is anything other than J8, nothing is saved and no message is shown.
            if (bllMP.GetManufactrueProcess(item[0].ORDER_ID).STATUS == "J8")
            {
                if (bllStorage.SaveProductionStorageInfo(item, new PageBase.LoginUserInfo().UserID))
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>入库成功！</font>");
                    // The process is advanced only after the storage rows are saved, so a failed
                    // save leaves the order at J8.
                    bllMP.RunManufactureProcess(item[0].ORDER_ID, int.Parse(new PageBase.LoginUserInfo().UserNum), "J8");
                    this.gpnlNeedStorageList.GetStore().Reload();
                    this.gpnlCompleteStorageList.GetStore().Reload();
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>入库失败！</font>");
                }
            }
        }

        private void UpdateMainProcess(string OrderId)
        {
            bllMainProcess bllMP = new bllMainProcess();
            bllStorage bllStorage = new bllStorage();

            DataTable dt = bllStorage.GetSaleOrderStatusByTask(OrderId);
            if (dt != null)
            {
                string endStatus = dt.Rows[0][1].ToString();
                if (endStatus == "0")
                {
                    bllMP.RunMainProcess(dt.Rows[0][0].ToString(), int.Parse(new PageBase.LoginUserInfo().UserNum), "J");
                }
            }
        }

        [DirectMethod]
        public void CancelStorageInfo()
        {
            bllStorage bllStorage = new bllStorage();
            bllManufactureProcess bllMP = new bllManufactureProcess();

            string json = this.hidJson.Value.ToString();
            var item = JSON.Deserialize<System.Collections.Generic.List<WMS_STORAGE>>(json);
            string wfCode = bllMP.GetManufactrueProcess(item[0].ORDER_ID).STATUS;
            // Cancelling is allowed only when the order sits at the status after J8, which is
            // where a successful SaveStorageInfo leaves it.
            if (wfCode == bllMP.GetNextStatusCode("J8"))
            {
                if (bllStorage.CancelProductionStorageInfo(item))
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>撤销入库成功！</font>");
                    // Steps the order's process back once the storage rows are cancelled, so it
                    // again matches what SaveStorageInfo requires.
                    bllMP.ReverseMainProcess(item[0].ORDER_ID);
                    this.gpnlNeedStorageList.GetStore().Reload();
                    this.gpnlCompleteStorageList.GetStore().Reload();
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>撤销入库失败！</font>");
                }
            }
        }
    }
}
