/*
 * Lists, saves and deletes invoices, with the Type query value 1, 2 or 3 choosing which invoice
 * type the list shows and which type the form selects. LoadInvoiceList filters the invoice table
 * by that type. Save and delete go through bllInvoice, treat a result of -1 as failure, and reload
 * the list on success.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Data;

namespace ALSAREL.Site.FMS
{
    public partial class Invoice : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        [DirectMethod]
        public void GetInvoiceType()
        {
            // A Type other than 1, 2 or 3, or no Type at all, leaves INVOICE_TYPE unchanged.
            if (Request.QueryString["Type"] == "1")
            {
                INVOICE_TYPE.Value = 1;
            }
            else if (Request.QueryString["Type"] == "2")
            {
                INVOICE_TYPE.Value = 2;
            }
            else if (Request.QueryString["Type"] == "3")
            {
                INVOICE_TYPE.Value = 3; 
            }
        }

        protected void LoadInvoiceList(object sender, StoreReadDataEventArgs e)
        {
            //历史发票列表
            Ext.Net.Store store_InvoiceList = this.gpnlInvoiceList.GetStore();
            bllInvoice bll_Invoice = new bllInvoice();
            DataTable dt_InvoiceList = bll_Invoice.GetInvoiceList();

            // Filtering goes through the table's DefaultView so that only matching rows reach the
            // store; with no recognised Type, the whole table is bound instead.
            DataView dv = dt_InvoiceList.DefaultView;

            if (Request.QueryString["Type"] == "1")
            {
                dv.RowFilter = "INVOICE_TYPE=1";//内贸
                store_InvoiceList.DataSource = dv;
            }
            else if (Request.QueryString["Type"] == "2")
            {
                dv.RowFilter = "INVOICE_TYPE=2";//外贸
                store_InvoiceList.DataSource = dv;
            }
            else if (Request.QueryString["Type"] == "3")
            {
                dv.RowFilter = "INVOICE_TYPE=3";//售后
                store_InvoiceList.DataSource = dv;
            }
            else
                store_InvoiceList.DataSource = dt_InvoiceList;

            store_InvoiceList.DataBind();

        }

        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            // hdnJson carries the form's fields as JSON, and the current user's id and the hidden
            // PID are sent to SaveInvoice with the model.
            FMS_INVOICE model = JSON.Deserialize<FMS_INVOICE>(this.hdnJson.Text);
            bllInvoice bll_Invoice = new bllInvoice();
            if (bll_Invoice.SaveInvoice(model, new PageBase.LoginUserInfo().UserID, this.hdnPID.Text) != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
                // The form is hidden and cleared before the grid reloads, so the next entry starts
                // from empty fields.
                this.fplDetail.Hide();
                this.fplDetail.Reset();
                this.gpnlInvoiceList.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }

        [DirectMethod]
        public void DeleteInvoiceList(string PID)
        {
            bllInvoice bll_Invoice = new bllInvoice();
            if (bll_Invoice.DeleteInvoice(PID) != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>删除成功！</font>");
                this.gpnlInvoiceList.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>删除失败！</font>");
            }
            // These two steps run whether the delete succeeded or failed.
            this.fplDetail.Hide();
            this.fplDetail.Reset();
        }
    }
}
