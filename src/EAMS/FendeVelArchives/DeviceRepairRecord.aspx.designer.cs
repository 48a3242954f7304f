namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class DeviceRepairRecord
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnFlag;
        protected global::Ext.Net.GridPanel tpnlDeviceRepairRecord;
        protected global::Ext.Net.Store sreDeviceClassification;
    }
}
