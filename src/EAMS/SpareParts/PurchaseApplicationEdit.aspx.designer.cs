namespace ALSAREL.Site.EAMS.SpareParts
{
    public partial class PurchaseApplicationEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hdnDeviceID;
        protected global::Ext.Net.FormPanel fpnlDemand;
        protected global::Ext.Net.TextField tfdDemandID;
        protected global::Ext.Net.TextField tfdDemandDSCR;
        protected global::Ext.Net.DateField dfdExpectDate;
        protected global::Ext.Net.TextField tfdRemark;
        protected global::Ext.Net.Panel pnlSouth;
        protected global::Ext.Net.GridPanel gpnlDetail;
        protected global::Ext.Net.Store sreDetail;
        protected global::Ext.Net.TextField TextField1;
        protected global::Ext.Net.Window WinSpareParts;
        protected global::Ext.Net.TreePanel tpnlDeviceClassification;
        protected global::Ext.Net.TextField tfdFilter;
        protected global::Ext.Net.GridPanel gpnlSpareParts;
        protected global::Ext.Net.GridView GridView2;
        protected global::Ext.Net.PagingToolbar PagingToolBar2;
    }
}
