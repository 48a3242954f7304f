namespace ALSAREL.Site.BOM
{
    public partial class MaterialSpec
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpnl;
        protected global::Ext.Net.Store Store;
        protected global::Ext.Net.GridView GridView;
    }
}
