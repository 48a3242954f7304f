namespace ALSAREL.Site.FMS
{
    public partial class InvoiceManagement
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnOrder;
        protected global::Ext.Net.Hidden hdnOrderId;
        protected global::Ext.Net.Hidden hdnInvoice;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpnlNeedInvoiceList;
        protected global::Ext.Net.Store sreNeedInvoiceList;
        protected global::Ext.Net.Model mdlNeedInvoiceList;
        protected global::Ext.Net.Grouping Grouping1;
        protected global::Ext.Net.DateField dfStart;
        protected global::Ext.Net.DateField dfEnd;
        protected global::Ext.Net.Window winDetail;
        protected global::Ext.Net.GridPanel gpnlInvoiceList;
        protected global::Ext.Net.Store sreInvoiceList;
        protected global::Ext.Net.Model mdlInvoiceList;
        protected global::Ext.Net.Button btnSave;
        protected global::Ext.Net.Button btnClose;
    }
}
