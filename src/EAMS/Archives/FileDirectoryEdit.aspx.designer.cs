namespace ALSAREL.Site.EAMS.Archives
{
    public partial class FileDirectoryEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnPID;
        protected global::Ext.Net.Hidden hdnFlag;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.TreePanel tpnlFileDirectory;
        protected global::Ext.Net.TreeColumn TreeColumn1;
        protected global::Ext.Net.Column Column1;
        protected global::Ext.Net.Panel pnlDirectoryDetail;
        protected global::Ext.Net.FormPanel fplDirectoryDetail;
        protected global::Ext.Net.TextField txtParentId;
        protected global::Ext.Net.TextField txtName;
        protected global::Ext.Net.TextArea txtDscr;
        protected global::Ext.Net.TextArea txtRemark;
    }
}
