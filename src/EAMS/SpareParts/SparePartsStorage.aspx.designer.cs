namespace ALSAREL.Site.EAMS.SpareParts
{
    public partial class SparePartsStorage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnDeviceID;
        protected global::Ext.Net.Hidden hdnSelecedList;
        protected global::Ext.Net.GridPanel gpnlPurchaseList;
        protected global::Ext.Net.Store srePurchaseList;
        protected global::Ext.Net.GridPanel gpnlPurchaseListDetail;
        protected global::Ext.Net.Store srePurchaseListDetail;
        protected global::Ext.Net.TreePanel tpnlDeviceClassification;
        protected global::Ext.Net.GridPanel gpnlSpareParts;
        protected global::Ext.Net.Store sreSpareParts;
        protected global::Ext.Net.DateField dfdStart;
        protected global::Ext.Net.DateField dfdEnd;
        protected global::Ext.Net.GridPanel gpnlStorageList;
        protected global::Ext.Net.Store sreStorageList;
    }
}
