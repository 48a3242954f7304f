namespace ALSAREL.Site.SiteManagement.GroupManagement
{
    public partial class Group
    {
        protected global::Ext.Net.TreePanel treeGroup;
    }
}
