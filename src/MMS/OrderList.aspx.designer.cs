namespace ALSAREL.Site.MMS
{
    public partial class OrderList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.Hidden hidOrderEditPageID;

        protected global::Ext.Net.GridPanel gpnlRecentOrder;

        protected global::Ext.Net.DateField dfdStart;

        protected global::Ext.Net.DateField dfdEnd;

        protected global::Ext.Net.Button Button1;

        protected global::Ext.Net.GridView GridView2;

        protected global::Ext.Net.PagingToolbar PagingToolBar2;
    }
}
