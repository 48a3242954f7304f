namespace ALSAREL.Site.CS
{
    public partial class MarketOrderQuery
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden hdnAppendFunctionID;

        protected global::Ext.Net.TextField tfdCustomerName;

        protected global::Ext.Net.TextField tfdProductName;

        protected global::Ext.Net.TextField tfdMidiaName;

        protected global::Ext.Net.GridPanel gplResult;

        protected global::Ext.Net.Store StoreAll;
    }
}
