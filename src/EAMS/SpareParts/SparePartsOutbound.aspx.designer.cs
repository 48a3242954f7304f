namespace ALSAREL.Site.EAMS.SpareParts
{
    public partial class SparePartsOutbound
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnDeviceID;
        protected global::Ext.Net.DateField dfdOutboundDate;
        protected global::Ext.Net.TextField tfdPickPerson;
        protected global::Ext.Net.GridPanel gpnlOutDemand;
        protected global::Ext.Net.Store sreOutDemand;
        protected global::Ext.Net.TreePanel tpnlDeviceClassification;
        protected global::Ext.Net.GridPanel gpnlSpareParts;
        protected global::Ext.Net.Store sreSpareParts;
        protected global::Ext.Net.DateField dfdStart;
        protected global::Ext.Net.DateField dfdEnd;
        protected global::Ext.Net.GridPanel gpnlOutboundList;
        protected global::Ext.Net.Store sreOutboundList;
    }
}
