namespace ALSAREL.Site.WIS
{
    public partial class ProcessImport
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.FileUploadField fufDevice;
        protected global::Ext.Net.Button btnUpload;
        protected global::Ext.Net.GridPanel gpnlDataDetail;
        protected global::Ext.Net.Store StoreAll;
        protected global::Ext.Net.Model Model1;
    }
}
