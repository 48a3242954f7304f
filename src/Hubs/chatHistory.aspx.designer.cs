namespace ALSAREL.Site.Hubs
{
    public partial class chatHistory
    {
        protected global::Ext.Net.Hidden hdnToUserId;
        protected global::Ext.Net.Hidden hdnToUserName;
        protected global::Ext.Net.Panel panelUser;
        protected global::Ext.Net.TreePanel tpUser;
        protected global::Ext.Net.TabPanel tplCenter;
    }
}
