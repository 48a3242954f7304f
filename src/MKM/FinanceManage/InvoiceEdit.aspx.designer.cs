namespace ALSAREL.Site.MKM.FinanceManage
{
    public partial class InvoiceEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.FormPanel fpnlCustomer;
        protected global::Ext.Net.Panel Panel1;
        protected global::Ext.Net.TextField tfdCustomerID;
        protected global::Ext.Net.TextField tfdChineseAlias;
        protected global::Ext.Net.TextField tfdCountry;
        protected global::Ext.Net.TextField tfdTelephone;
        protected global::Ext.Net.TextField tfdAddress;
        protected global::Ext.Net.Panel Panel2;
        protected global::Ext.Net.TextField tfdCustomerChineseName;
        protected global::Ext.Net.TextField tfdTrade;
        protected global::Ext.Net.TextField tfdContactor;
        protected global::Ext.Net.TextField tfdZipcode;
    }
}
