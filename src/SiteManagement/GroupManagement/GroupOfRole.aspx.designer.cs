namespace ALSAREL.Site.SiteManagement.GroupManagement
{
    public partial class GroupOfRole
    {
        protected global::Ext.Net.Hidden GroupID;
        protected global::Ext.Net.TreePanel GroupOfRoleTree;
    }
}
