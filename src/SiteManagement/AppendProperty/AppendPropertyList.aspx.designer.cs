namespace ALSAREL.Site.SiteManagement.AppendProperty
{
    public partial class AppendPropertyList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.Hidden hdFuncID;

        protected global::Ext.Net.GridPanel PropertyManageGrid;

        protected global::Ext.Net.Store PropertyStoreHeadColumn;
    }
}
