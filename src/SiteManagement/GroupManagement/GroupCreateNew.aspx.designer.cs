namespace ALSAREL.Site.SiteManagement.GroupManagement
{
    public partial class GroupCreateNew
    {
        protected global::Ext.Net.TextField txtParentName;
        protected global::Ext.Net.TextField UserGroupCode;
        protected global::Ext.Net.TextField UserGroupName;
        protected global::Ext.Net.TextField UserGroupRemark;
        protected global::Ext.Net.Checkbox cbEnable;
    }
}
