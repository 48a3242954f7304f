namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class DeviceRepairPerson
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnFlag;
        protected global::ALSAREL.Site.UserControls.wucButtonTools WucButtonTools1;
        protected global::Ext.Net.GridPanel tpnlDeviceRepairPerson;
        protected global::Ext.Net.Store sreDeviceClassification;
    }
}
