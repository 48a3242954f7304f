namespace ALSAREL.Site.SiteManagement.NoticeManagement
{
    public partial class Notice
    {
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;

        protected global::Ext.Net.GridPanel NoticeManageGrid;

        protected global::Ext.Net.Store NoticeStoreHeadColumn;

        protected global::Ext.Net.GridView GridView1;
    }
}
