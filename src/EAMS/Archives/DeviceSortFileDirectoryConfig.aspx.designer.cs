namespace ALSAREL.Site.EAMS.Archives
{
    public partial class DeviceSortFileDirectoryConfig
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hidDirectoryId;
        protected global::Ext.Net.TreePanel treeNodeConfigList;
        protected global::Ext.Net.TreeStore treeStore;
    }
}
