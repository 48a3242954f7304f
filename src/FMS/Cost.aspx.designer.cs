namespace ALSAREL.Site.FMS
{
    public partial class Cost
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hidOrderEditPageID;
        protected global::Ext.Net.GridPanel gpnlRecentOrder;
        protected global::Ext.Net.DateField dfdStart;
        protected global::Ext.Net.DateField dfdEnd;
        protected global::Ext.Net.GridView GridView2;
        protected global::Ext.Net.Grouping Grouping3;
        protected global::Ext.Net.PagingToolbar PagingToolBar2;
        protected global::Ext.Net.Window MaterialWin;
        protected global::Ext.Net.GridPanel Materialgpnl;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.Window ProcessWin;
        protected global::Ext.Net.GridPanel Processgpnl;
        protected global::Ext.Net.GridView GridView3;
        protected global::Ext.Net.Grouping Grouping1;
        protected global::Ext.Net.Window DeliveryWin;
        protected global::Ext.Net.GridPanel Deliverygpnl;
        protected global::Ext.Net.GridView GridView4;
        protected global::Ext.Net.Grouping Grouping2;
    }
}
