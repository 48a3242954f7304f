/*
 * Backs a page with four grids: undealt and dealt records for arrival and for manufacture, each
 * filled by its own store read handler from the quality business object. SaveArrival and
 * SaveManufacture both take the record from the shared hdnJson field, so the client must fill it
 * before raising either event. Each save stamps the current user and time, updates the record,
 * reloads both grids of its kind and closes its window.
 */
using ALSAREL.Core.Bussiness.QMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Web;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.QMS
{
    public partial class UnQualityDealRecord : PageBase
    {
        /// <summary>
        /// One business object per page instance, shared by every handler in a request.
        /// </summary>
        bllQuality _bllQuality = new bllQuality();

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each read handler ignores e and rebinds the full list from the business object.
        /// </summary>
        protected void InitArrivalUnDeal(object sender, StoreReadDataEventArgs e)
        {
            Store store = this.gpnlArrivalUnDeal.GetStore();
            store.DataSource = this._bllQuality.GetArrivalUnDeal();
            store.DataBind();
        }

        protected void InitArrivalDeal(object sender, StoreReadDataEventArgs e)
        {
            Store store = this.gpnlArrivalDeal.GetStore();
            store.DataSource = this._bllQuality.GetArrivalDeal();
            store.DataBind();
        }

        protected void InitManufactureUnDeal(object sender, StoreReadDataEventArgs e)
        {
            Store store = this.gpnlManufactureUnDeal.GetStore();
            store.DataSource = this._bllQuality.GetManufactureUnDeal();
            store.DataBind();
        }

        protected void InitManufactureDeal(object sender, StoreReadDataEventArgs e)
        {
            Store store = this.gpnlManufactureDeal.GetStore();
            store.DataSource = this._bllQuality.GetManufactureDeal();
            store.DataBind();
        }

        protected void SaveArrival(object sender, DirectEventArgs e)
        {
            // -1 marks that nothing was saved. A record without P_ID is never inserted, so result
            // stays -1 and the failure message is shown.
            int result = -1;
            QMS_UNQUALIFIED_DEAL_RECORD item = JSON.Deserialize<QMS_UNQUALIFIED_DEAL_RECORD>(this.hdnJson.Text);

            // The current user and time overwrite any values sent from the client on every save.
            item.CREATE_USER = new LoginUserInfo().UserID;
            item.CREATE_DATE = DateTime.Now;

            if (item.P_ID != null)
            {
                result = this._bllQuality.UpdateUnQualifiedDealRecord(item);
            }

            // Any result other than -1 counts as success, including 0.
            if (result != -1)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");

                // Both the dealt and the undealt grid reload, so each shows the saved record's
                // current state.
                this.gpnlArrivalDeal.GetStore().Reload();
                this.gpnlArrivalUnDeal.GetStore().Reload();

                this.winArrival.Hide();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
            }
        }

        /// <summary>
        /// Same steps as SaveArrival, but it refreshes the manufacture grids and hides
        /// winManufacture.
        /// </summary>
        protected void SaveManufacture(object sender, DirectEventArgs e)
        {
            int result = -1;
            QMS_UNQUALIFIED_DEAL_RECORD item = JSON.Deserialize<QMS_UNQUALIFIED_DEAL_RECORD>(this.hdnJson.Text);

            item.CREATE_USER = new LoginUserInfo().UserID;
            item.CREATE_DATE = DateTime.Now;

            if (item.P_ID != null)
            {
                result = this._bllQuality.UpdateUnQualifiedDealRecord(item);
            }

            if (result != -1)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");

                this.gpnlManufactureDeal.GetStore().Reload();
                this.gpnlManufactureUnDeal.GetStore().Reload();

                this.winManufacture.Hide();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
            }
        }
    }
}
