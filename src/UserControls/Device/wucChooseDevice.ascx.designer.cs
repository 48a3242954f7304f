namespace ALSAREL.Site.UserControls.Device
{
    public partial class wucChooseDevice
    {
        protected global::Ext.Net.ComboBox cbxDeviceId;
        protected global::Ext.Net.TextField lblDeviceName;
    }
}
