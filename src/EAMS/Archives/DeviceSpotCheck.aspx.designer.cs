namespace ALSAREL.Site.EAMS.Archives
{
    public partial class DeviceSpotCheck
    {
        protected global::Ext.Net.ResourceManager ResourceManager1;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpnlDeviceSpotCheck;
        protected global::Ext.Net.Store srcDeviceSpotCheck;
        protected global::Ext.Net.PagingToolbar gridPaging;
        protected global::Ext.Net.Window winDeviceSpotCheck;
        protected global::Ext.Net.FormPanel fplDeviceSpotCheck;
        protected global::Ext.Net.Hidden hidDeviceSpotCheck_ID;
        protected global::Ext.Net.Button Button1;
        protected global::Ext.Net.Button btnclose;
    }
}
