namespace ALSAREL.Site.WIS
{
    public partial class WisEditTaskDispatching
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden CurrentMaterialID;
        protected global::Ext.Net.Hidden BomMaterialId;
        protected global::Ext.Net.Hidden BomMaterialIds;
        protected global::Ext.Net.Hidden BomversionId;
        protected global::Ext.Net.GridPanel gpnlEditTask;
        protected global::Ext.Net.Button btnEdit;
        protected global::Ext.Net.Store StoreBill;
        protected global::Ext.Net.GridView GridViewBill;
    }
}
