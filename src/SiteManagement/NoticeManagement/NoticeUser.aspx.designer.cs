namespace ALSAREL.Site.SiteManagement.NoticeManagement
{
    public partial class NoticeUser
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.Hidden hdnStatus;

        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;

        protected global::Ext.Net.GridPanel NoticeManageGrid;

        protected global::Ext.Net.Store NoticeStoreHeadColumn;
    }
}
