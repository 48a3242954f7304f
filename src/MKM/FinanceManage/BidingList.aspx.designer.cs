namespace ALSAREL.Site.MKM.FinanceManage
{
    public partial class BidingList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hidSubPageID;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpnlBidingList;
        protected global::Ext.Net.DateField dfdStart;
        protected global::Ext.Net.DateField dfdEnd;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.PagingToolbar PagingToolBar1;
    }
}
