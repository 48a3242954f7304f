namespace ALSAREL.Site.SiteManagement.RoleManagement
{
    public partial class Role
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hidRoleId;
        protected global::Ext.Net.Hidden hidParentId;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.TreePanel treeNodeConfigList;
        protected global::Ext.Net.TreeStore treeStore;
        protected global::Ext.Net.Model modelRole;
        protected global::Ext.Net.TreeColumn TreeColumn1;
        protected global::Ext.Net.FormPanel fplDetail;
        protected global::Ext.Net.TextField txtRoleName;
        protected global::Ext.Net.TextArea txtRoleRemark;
        protected global::Ext.Net.Checkbox cbxEnabled;
    }
}
