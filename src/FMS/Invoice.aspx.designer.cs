namespace ALSAREL.Site.FMS
{
    public partial class Invoice
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpnlInvoiceList;
        protected global::Ext.Net.Store sreInvoiceList;
        protected global::Ext.Net.Model mdlInvoiceList;
        protected global::Ext.Net.FormPanel fplDetail;
        protected global::Ext.Net.Hidden hdnPID;
        protected global::Ext.Net.TextField tfdSortID;
        protected global::Ext.Net.SelectBox INVOICE_TYPE;
    }
}
