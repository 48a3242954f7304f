/*
 * Links purchase orders to invoices. The main grid lists orders from GetNotPurchaseInvoice for the
 * dfStart to dfEnd range. The detail grid lists the invoices for the order in hdnOrderId, with the
 * invoices flagged 1 pre-checked. Save reads two JSON lists, orders and invoices, from hidden
 * fields the client fills. It passes them with the user id to SavePurchaseOrderInvoice in one
 * call.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;

namespace ALSAREL.Site.FMS
{
    public partial class PurchaseInvoice : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // The literal 01 makes the range start on the 1st of the month six months back.
                dfStart.Text = DateTime.Now.AddMonths(-6).ToString("yyyy-MM-01");
                dfEnd.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
        }

        #region 读取采购单列表
        protected void LoadNeedInvoiceList(object sender, StoreReadDataEventArgs e)
        {
            bllInvoice bllIv = new bllInvoice();
            System.Data.DataTable dt = bllIv.GetNotPurchaseInvoice(dfStart.Text, dfEnd.Text);
            gpnlNeedInvoiceList.GetStore().DataSource = dt;
            gpnlNeedInvoiceList.GetStore().DataBind();
        }
        #endregion

        #region 读取采购发票列表
        protected void LoadInvoiceList(object sender, StoreReadDataEventArgs e)
        {
            bllInvoice bllIv = new bllInvoice();
            // The first argument is fixed at 2 on this page; the order id comes from hdnOrderId,
            // which the client sets before reloading.
            System.Data.DataTable dt = bllIv.GetInvoiceListByOrder(2, hdnOrderId.Text);
            gpnlInvoiceList.GetStore().DataSource = dt;
            gpnlInvoiceList.GetStore().DataBind();

            var sm = gpnlInvoiceList.GetSelectionModel() as CheckboxSelectionModel;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // A FLAG of DBNull turns into an empty string, so such rows stay unchecked.
                if (dt.Rows[i]["FLAG"].ToString() == "1")
                {
                    // SelectedRow takes a row position, which matches the order of rows in dt as
                    // bound to the store.
                    sm.SelectedRows.Add(new SelectedRow(i));
                }
            }
            // The collected selection is sent to the client grid; rows added without this call
            // would not appear checked.
            sm.UpdateSelection();
        }
        #endregion

        protected void Save_Click(object sender, DirectEventArgs e)
        {
            string order = hdnOrder.Value.ToString();
            string invoice = hdnInvoice.Value.ToString();
            // Both hidden fields must hold JSON arrays; invalid JSON makes deserialization throw
            // before anything is saved.
            List<FMS_INVOICE> lInvoice = Ext.Net.JSON.Deserialize<List<FMS_INVOICE>>(invoice);
            List<PMS_ORDER> lOrder = Ext.Net.JSON.Deserialize<List<PMS_ORDER>>(order);
            bllInvoice bllIv = new bllInvoice();
            bool rst = bllIv.SavePurchaseOrderInvoice(lInvoice, lOrder, new LoginUserInfo().UserID);

            if (rst)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
                // Only the order list is reloaded on success; the invoice grid keeps its current
                // contents.
                gpnlNeedInvoiceList.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='green'>保存失败！</font>");
            }
        }
    }
}
