/*
 * Runs the purchase storage screen. Two stores list purchase rows waiting to be stored and rows
 * already stored within a date range. Direct methods read the selected rows from hidJson, save or
 * cancel their storage, then adjust stored prices and live inventory and reload both grids, so
 * rows move between the lists. Edit saves an inline cell edit on the waiting grid and marks that
 * client record as committed.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Bussiness.WMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Data;

namespace ALSAREL.Site.WMS
{
    /// <summary>
    /// Storage 的摘要说明。
    /// </summary>
    public partial class Storage : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The defaults are set only on the first request, so postbacks keep the dates the user
            // picked.
            if (!Page.IsPostBack)
            {
                this.dfStart.Text = DateTime.Now.ToString("yyyy-MM-01");
                this.dfEnd.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
        }

        protected void LoadNeedStorageList(object sender, StoreReadDataEventArgs e)
        {
            bllStorage bllStorage = new bllStorage();
            DataTable dt = bllStorage.GetNeedStorageList();

            this.sreNeedStorageList.DataSource = dt;
            this.sreNeedStorageList.DataBind();
        }
        protected void LoadCompleteStorageList(object sender, StoreReadDataEventArgs e)
        {
            bllStorage bllStorage = new bllStorage();
            // Both dates are reformatted to yyyy-MM-dd; text that does not parse throws before the
            // query runs.
            string startDate = DateTime.Parse(this.dfStart.Text).ToString("yyyy-MM-dd");
            string endDate = DateTime.Parse(this.dfEnd.Text).ToString("yyyy-MM-dd");

            DataTable dt = bllStorage.GetCompletePurchaseStorageList(startDate, endDate);

            this.sreCompleteStorageList.DataSource = dt;
            this.sreCompleteStorageList.DataBind();
        }

        [DirectMethod]
        public void SaveStorageInfo()
        {
            bllStorage bllStorage = new bllStorage();

            string json = this.hidJson.Value.ToString();
            // Saving reads WMS_STORAGE_ORDER rows while cancelling reads WMS_STORAGE rows, so
            // hidJson must hold the shape that each call expects.
            var item = JSON.Deserialize<System.Collections.Generic.List<WMS_STORAGE_ORDER>>(json);

            // Price and inventory are adjusted only after the storage rows are saved, so a failed
            // save changes neither.
            if (bllStorage.SavePurchaseStorageInfo(item, new PageBase.LoginUserInfo().UserID))
            {
                //更新入库数量， 更新入库单价， 更新实时库存数量、单价
                bllStorage.UpdatePriceAndInventory(item);

                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>入库成功！</font>");
                this.gpnlNeedStorageList.GetStore().Reload();
                this.gpnlCompleteStorageList.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>入库失败！</font>");
            }
        }

        [DirectMethod]
        public void CancelStorageInfo()
        {
            bllStorage bllStorage = new bllStorage();

            string json = this.hidJson.Value.ToString();
            var item = JSON.Deserialize<System.Collections.Generic.List<WMS_STORAGE>>(json);
            // Cancelling follows the same order as saving: the storage rows are cancelled first,
            // then price and inventory are adjusted back.
            if (bllStorage.CancelPurchaseStorageInfo(item))
            {
                //更新入库数量， 更新入库单价， 更新实时库存数量、单价
                bllStorage.CancelUpdatePriceAndInventory(item);
    
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>撤销入库成功！</font>");
                this.gpnlNeedStorageList.GetStore().Reload();
                this.gpnlCompleteStorageList.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>撤销入库失败！</font>");
            }
        }

        /// <summary>
        /// 入库顺序维护存储
        /// </summary>
        /// <param name="id"></param>
        /// <param name="field"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        /// <param name="Data"></param>
        [DirectMethod(Namespace = "CompanyX")]
        public void Edit(string id, string field, string oldValue, string newValue, object Data)
        {
            // The whole edited record arrives in Data and is saved as one WMS_STORAGE_ORDER; id is
            // then used to find the matching client-side record.
            WMS_STORAGE_ORDER sto = JSON.Deserialize<WMS_STORAGE_ORDER>(Data.ToString());
            new bllStorage().UpdateWmsStorageOrder(sto);
            // Commit clears the record's pending-change mark in the browser grid, but only after
            // the server update returns without throwing.
            this.gpnlNeedStorageList.GetStore().GetById(id).Commit();
        }
    }
}
