namespace ALSAREL.Site.SiteManagement.MenuManagement
{
    public partial class Button
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hidJson;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel PageControlGrid;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.RowSelectionModel RowSelectionModel2;
        protected global::Ext.Net.PagingToolbar PagingToolBar1;
    }
}
