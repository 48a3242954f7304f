namespace ALSAREL.Site.BOM
{
    public partial class MaterialSortAttriList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden hdnJson;

        protected global::Ext.Net.Hidden hdMaterialJson;

        protected global::Ext.Net.Viewport Container;

        protected global::Ext.Net.FormPanel fpnl;

        protected global::Ext.Net.Button btnQuery;

        protected global::Ext.Net.Button btnAdd;

        protected global::Ext.Net.Button btnSelect;
    }
}
