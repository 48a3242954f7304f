namespace ALSAREL.Site.BOM
{
    public partial class MaterialBomView
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden hdnBomVersionID;

        protected global::Ext.Net.Hidden hdnType;

        protected global::Ext.Net.Hidden hdnMaterialCode;

        protected global::Ext.Net.Hidden hdnMaterialName;

        protected global::Ext.Net.GridPanel gpnlBom;

        protected global::Ext.Net.Store sreBom;

        protected global::Ext.Net.TabPanel tpnlBomVersionDetail;

        protected global::Ext.Net.TreePanel treeNodeConfigList;

        protected global::Ext.Net.TreeStore treeStore;

        protected global::Ext.Net.Model Model2;

        protected global::Ext.Net.GridPanel gpnlBomDetail;

        protected global::Ext.Net.Store sreBomDetail;
    }
}
