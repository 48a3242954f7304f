namespace ALSAREL.Site.PTM.SearchMaterial
{
    public partial class SearchMaterialPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager ResourceManager1;
        protected global::Ext.Net.Hidden hidTask_id;
        protected global::Ext.Net.Viewport Viewport1;
        protected global::Ext.Net.Panel Panel6;
        protected global::Ext.Net.GridPanel StateAfterSaled;
        protected global::Ext.Net.Store stateStore;
        protected global::Ext.Net.Panel Panel9;
        protected global::Ext.Net.GridPanel gpAfterSaleMaterial;
        protected global::Ext.Net.Store storeMaterial;
    }
}
