namespace ALSAREL.Site.PMS
{
    public partial class PriceQueryCheck
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hidInquiryId;
        protected global::Ext.Net.Toolbar Toolbar2;
        protected global::Ext.Net.TextField txtPriceQueryName;
        protected global::Ext.Net.Button btnAddSave;
        protected global::Ext.Net.GridPanel gpPriceQueryDetail;
        protected global::Ext.Net.Store srePriceQuery;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.Grouping Grouping1;
    }
}
