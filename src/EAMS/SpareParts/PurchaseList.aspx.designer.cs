namespace ALSAREL.Site.EAMS.SpareParts
{
    public partial class PurchaseList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hdnPurchaseNo;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.Button btnToExcel;
        protected global::Ext.Net.GridPanel gpnlDemand;
        protected global::Ext.Net.GridView GridView2;
        protected global::Ext.Net.GroupingSummary GroupingSummary1;
        protected global::Ext.Net.PagingToolbar PagingToolBar2;
        protected global::Ext.Net.GridPanel gpnlPurchaseList;
        protected global::Ext.Net.DateField dfdStart;
        protected global::Ext.Net.DateField dfdEnd;
        protected global::Ext.Net.Button Button1;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.PagingToolbar PagingToolBar1;
    }
}
