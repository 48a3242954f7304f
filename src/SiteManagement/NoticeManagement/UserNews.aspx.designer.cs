namespace ALSAREL.Site.SiteManagement.NoticeManagement
{
    public partial class UserNews
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden hidUserId;

        protected global::Ext.Net.Hidden hidTreeId;

        protected global::Ext.Net.Hidden hidParentTreeId;

        protected global::Ext.Net.Button btnOpen;

        protected global::Ext.Net.TreePanel treeNodeTreeRoleConfig;
    }
}
