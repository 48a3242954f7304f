namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class DeviceRepairType
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnFlag;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel tpnlDeviceRepairType;
        protected global::Ext.Net.Store sreDeviceClassification;
    }
}
