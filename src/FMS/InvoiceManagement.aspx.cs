/*
 * Same workflow as the after-sale invoice page, but for type 1: orders still needing invoices are
 * listed by date, one order's invoices are shown with linked ones pre-checked, and the links are
 * saved. Both lists read their filters from the date fields and hdnOrderId. The save step reads
 * JSON arrays from hdnOrder and hdnInvoice.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.FMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;

namespace ALSAREL.Site.FMS
{
    public partial class InvoiceManagement : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request sets the window, which runs from the 1st of the month six
            // months ago to today. A request in March, for example, starts on the 1st of
            // September.
            if (!Page.IsPostBack)
            {
                this.dfStart.Text = DateTime.Now.AddMonths(-6).ToString("yyyy-MM-01");
                this.dfEnd.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
        }

        protected void LoadNeedInvoiceList(object sender, StoreReadDataEventArgs e)
        {
            bllInvoice bll_Invoice = new bllInvoice();
            // Type 1 is passed as text here but as an integer to GetInvoiceListByOrder below.
            DataTable model_List= bll_Invoice.GetNeedInvoiceList("1", this.dfStart.Text, this.dfEnd.Text);

            Ext.Net.Store store = this.gpnlNeedInvoiceList.GetStore();
            store.DataSource = model_List;
            store.DataBind();
        }

        protected void LoadInvoiceList(object sender, StoreReadDataEventArgs e)
        {
            bllInvoice bll_Invoice = new bllInvoice();
            DataTable model_List = bll_Invoice.GetInvoiceListByOrder(1, this.hdnOrderId.Text);

            Ext.Net.Store store = this.gpnlInvoiceList.GetStore();
            store.DataSource = model_List;
            store.DataBind();

            //选中
            var cbSelection = this.gpnlInvoiceList.GetSelectionModel() as CheckboxSelectionModel;
            // Rows flagged "1" are pre-checked by their index, which matches the grid rows because
            // the store was just bound from this table.
            for (int i = 0; i < model_List.Rows.Count; i++)
            {
                if (model_List.Rows[i]["FLAG"].ToString() == "1")
                {
                    cbSelection.SelectedRows.Add(new SelectedRow(i));
                }
            }
            cbSelection.UpdateSelection();
        }

        //保存
        protected void Save_Click(object sender, DirectEventArgs e)
        {
            string jsonConfig_Order = this.hdnOrder.Value.ToString();
            string jsonConfig_Invoice = this.hdnInvoice.Value.ToString();

            List<FMS_INVOICE> invoiceList = JSON.Deserialize<List<FMS_INVOICE>>(jsonConfig_Invoice);
            List<MKM_ORDER> orderList = JSON.Deserialize<List<MKM_ORDER>>(jsonConfig_Order);

            bllInvoice bll_Invoice = new bllInvoice();
            // After a successful save only the need list is reloaded.
            if (bll_Invoice.SaveOrderInvoiceInfo(invoiceList, orderList, new PageBase.LoginUserInfo().UserID))
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
                this.gpnlNeedInvoiceList.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='green'>保存失败！</font>");
            }
        }
    }
}
