namespace ALSAREL.Site.PTM.CostMaterial
{
    public partial class CostMaterialPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager ResourceManager1;

        protected global::Ext.Net.Hidden hidTask_id;

        protected global::Ext.Net.Viewport Viewport1;

        protected global::Ext.Net.Panel pnlWesth;

        protected global::Ext.Net.GridPanel StateAfterSaled;

        protected global::Ext.Net.Store stateStore;

        protected global::Ext.Net.Panel Panel1;

        protected global::Ext.Net.GridPanel gpAfterSaleMaterial;

        protected global::Ext.Net.Button btnAdd;

        protected global::Ext.Net.Button btnDel;

        protected global::Ext.Net.Store storeMaterial;

        protected global::Ext.Net.Grouping Grouping1;
    }
}
