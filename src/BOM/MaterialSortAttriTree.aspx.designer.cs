namespace ALSAREL.Site.BOM
{
    public partial class MaterialSortAttriTree
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.TreePanel gpnl;
        protected global::Ext.Net.Column MC;
        protected global::Ext.Net.Column MS;
    }
}
