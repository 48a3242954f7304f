namespace ALSAREL.Site.EAMS.SpareParts
{
    public partial class SparePartsLedger
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnSubPage;
        protected global::Ext.Net.Hidden hdnDeviceID;
        protected global::Ext.Net.TreePanel tpnlDeviceClassification;
        protected global::Ext.Net.GridPanel gpnlSparePart;
        protected global::Ext.Net.Store sreSparePart;
    }
}
