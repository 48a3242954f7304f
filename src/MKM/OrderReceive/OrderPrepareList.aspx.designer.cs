namespace ALSAREL.Site.MKM.OrderReceive
{
    public partial class OrderPrepareList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hidSubPageID;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpnlOrder;
        protected global::Ext.Net.Store sreOrder;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.PagingToolbar PagingToolBar1;
        protected global::Ext.Net.GridPanel gpnlRecentOrder;
        protected global::Ext.Net.DateField dfdStart;
        protected global::Ext.Net.DateField dfdEnd;
        protected global::Ext.Net.GridView GridView2;
        protected global::Ext.Net.PagingToolbar PagingToolBar2;
    }
}
