namespace ALSAREL.Site.WIS_WPC
{
    public partial class NoticeHome
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hdnStatus;
        protected global::Ext.Net.Button btnALl;
        protected global::Ext.Net.Button btnUnReaded;
        protected global::Ext.Net.Button btnReaded;
        protected global::Ext.Net.GridPanel NoticeManageGrid;
        protected global::Ext.Net.Store NoticeStoreHeadColumn;
    }
}
