namespace ALSAREL.Site.BOM
{
    public partial class MaterialList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden currentSort;

        protected global::Ext.Net.TreePanel treePanelMaterialSort;

        protected global::Ext.Net.Toolbar Toolbar4;

        protected global::Ext.Net.TextField tfdDEVName;

        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;

        protected global::Ext.Net.GridPanel List0fMaterial;

        protected global::Ext.Net.Toolbar Toolbar3;

        protected global::Ext.Net.TextField tfp0;

        protected global::Ext.Net.TextField tfp1;

        protected global::Ext.Net.TextField tfp2;

        protected global::Ext.Net.Store Store;

        protected global::Ext.Net.GridView GridView;
    }
}
