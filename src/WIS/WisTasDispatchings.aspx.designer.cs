namespace ALSAREL.Site.WIS
{
    public partial class WisTasDispatchings
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden hidJson;

        protected global::Ext.Net.Hidden hidOrderAddPageID;

        protected global::Ext.Net.Hidden jhMaterialId;

        protected global::Ext.Net.Hidden jhPplanCode;

        protected global::Ext.Net.Panel pnlTaskSubmit;

        protected global::Ext.Net.GridPanel gpTaskSubmit;

        protected global::Ext.Net.Toolbar Toolbar4;

        protected global::Ext.Net.TextField tfdSingleNumNew;

        protected global::Ext.Net.FileUploadField FileUploadField1;

        protected global::Ext.Net.Button btnUpload;

        protected global::Ext.Net.GridView GridView4;

        protected global::Ext.Net.Grouping Grouping1;

        protected global::Ext.Net.GridPanel gpnlTaskDetail;

        protected global::Ext.Net.Store StoreTaskDetail;

        protected global::Ext.Net.RowExpander rowExpander;
    }
}
