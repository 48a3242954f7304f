namespace ALSAREL.Site.EAMS.Archives
{
    public partial class FileDirectory
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnDirectoryPageID;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpnlDirectory;
        protected global::Ext.Net.Store sreDirectory;
        protected global::Ext.Net.Model mdlDirectory;
        protected global::Ext.Net.FormPanel fplDetail;
        protected global::Ext.Net.Hidden hdnPID;
        protected global::Ext.Net.Button btnSave;
    }
}
