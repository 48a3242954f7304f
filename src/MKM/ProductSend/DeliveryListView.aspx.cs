/*
 * Shows the delivery list tied to one workflow process instance. On the first, non-postback
 * request, Page_Load turns the ProcessInstanceID query value into that process's RECORDGUID and
 * keeps it in the hdnDeliveryNo hidden field. BindDeliveryList, the grid store's read handler,
 * later reads that field to load the rows, so the field must be filled before the store reads.
 */
namespace ALSAREL.Site.MKM.ProductSend
{
    using ALSAREL.Component.Tools.DotNetCode;
    using ALSAREL.Core.Bussiness.MKM;
    using ALSAREL.Core.Bussiness.WFS;
    using ALSAREL.Core.Model;
    using Ext.Net;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using ALSAREL.Component.Tools.DotNetUI;

    public class DeliveryListView : PageBase
    {
        private bllProductSendInstruction _bllProductSendInstruction = new bllProductSendInstruction();
        protected HtmlForm form1;
        protected GridPanel gpnlDeliveryList;
        protected GridView GridView1;
        protected Hidden hdnDeliveryNo;
        protected PagingToolbar PagingToolBar1;

        protected void BindDeliveryList(object sender, StoreReadDataEventArgs e)
        {
            // hdnDeliveryNo is filled only by Page_Load here; if the page was opened without
            // ProcessInstanceID, nothing in this class sets it.
            this.gpnlDeliveryList.GetStore().DataSource = this._bllProductSendInstruction.GetDeliveryList(this.hdnDeliveryNo.Text);
            this.gpnlDeliveryList.GetStore().DataBind();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                string qryInstanceID = base.Request.QueryString["ProcessInstanceID"];
                if (qryInstanceID != null)
                {
                    // int.Parse throws FormatException for a non-numeric value, so only numeric
                    // IDs get past this line.
                    int processInstanceID = int.Parse(base.Request.QueryString["ProcessInstanceID"]);
                    bllDeliveryProcess process = new bllDeliveryProcess();
                    this.hdnDeliveryNo.Text = process.GetProcess(processInstanceID).RECORDGUID;
                }
            }
        }
    }
}
