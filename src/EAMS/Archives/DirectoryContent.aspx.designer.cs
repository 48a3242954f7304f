namespace ALSAREL.Site.EAMS.Archives
{
    public partial class DirectoryContent
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnPID;
        protected global::Ext.Net.Hidden hdnFlag;
        protected global::Ext.Net.TreePanel tpnlFileDirectory;
        protected global::Ext.Net.TreeColumn TreeColumn1;
        protected global::Ext.Net.Panel pnlDirectoryContent;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpnlContent;
        protected global::Ext.Net.Store sreContent;
        protected global::Ext.Net.Model mdlContent;
        protected global::Ext.Net.FormPanel fplDetail;
        protected global::Ext.Net.SelectBox sbxDatasourceType;
        protected global::Ext.Net.SelectBox sbxDatasource;
        protected global::Ext.Net.Model mdlDatasourc;
    }
}
