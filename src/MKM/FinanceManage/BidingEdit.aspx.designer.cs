namespace ALSAREL.Site.MKM.FinanceManage
{
    public partial class BidingEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.FormPanel fpnlBiding;
        protected global::Ext.Net.Hidden hdnPID;
        protected global::Ext.Net.DisplayField dpfOrderID;
        protected global::Ext.Net.DisplayField dpfProjectName;
        protected global::Ext.Net.DisplayField dpfCustomer;
        protected global::Ext.Net.TextField tfdOrderID;
        protected global::Ext.Net.TextField tfdProjectName;
        protected global::Ext.Net.TextField tfdCustomer;
        protected global::Ext.Net.NumberField nfdDocumentCost;
        protected global::Ext.Net.NumberField nfdBidBond;
        protected global::Ext.Net.NumberField nfdServiceCharge;
        protected global::Ext.Net.DateField dfdBondReturnDate;
        protected global::Ext.Net.DateField dfdInvoiceAcceptDate;
        protected global::Ext.Net.TextField tfdRemark;
    }
}
