namespace ALSAREL.Site.SiteManagement.UserManagement
{
    public partial class User
    {
        protected global::Ext.Net.ResourceManager ResourceManager1;

        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;

        protected global::Ext.Net.GridPanel UserManageGrid;

        protected global::Ext.Net.Store UserStoreHeadColumn;
    }
}
