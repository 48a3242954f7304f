namespace ALSAREL.Site.PTM.SearchMaterial
{
    public partial class AuditPostPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager ResourceManager1;
        protected global::Ext.Net.Hidden hidTask_id;
        protected global::Ext.Net.Viewport Viewport1;
        protected global::Ext.Net.Panel Panel6;
        protected global::Ext.Net.Panel Panel4;
        protected global::Ext.Net.TextField txtTASK_ID;
        protected global::Ext.Net.TextField txtMATERIAL_NAME;
        protected global::Ext.Net.TextField txtBATCH_CODE;
        protected global::Ext.Net.TextField txtORDER_ID;
        protected global::Ext.Net.Panel Panel5;
        protected global::Ext.Net.TextArea txtPROBLEM_DSCR;
        protected global::Ext.Net.TextArea txtREASON;
        protected global::Ext.Net.Panel Panel9;
        protected global::Ext.Net.GridPanel gpAfterSaleMaterial;
        protected global::Ext.Net.Store storeMaterial;
    }
}
