namespace ALSAREL.Site.EAMS.Archives
{
    public partial class DeviceLedger
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnDeviceClassification;
        protected global::Ext.Net.Hidden hdnDepartment;
        protected global::Ext.Net.TreePanel tpnlDeviceClassification;
        protected global::Ext.Net.TreePanel tpnlInstitution;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpnlDeviceLedger;
        protected global::Ext.Net.Store sreDeviceLedger;
        protected global::Ext.Net.Model mdlDeviceLedger;
        protected global::Ext.Net.TabPanel tpnlInfo;
        protected global::Ext.Net.FormPanel fpnlBasicInfo;
        protected global::Ext.Net.Hidden hdnPID;
        protected global::Ext.Net.Hidden hdnSortID;
        protected global::Ext.Net.Panel pnlDevicePara;
        protected global::Ext.Net.Panel pnlSparePart;
        protected global::Ext.Net.GridPanel gpnlSparePart;
        protected global::Ext.Net.Store StoreAll;
        protected global::Ext.Net.Model Model1;
        protected global::Ext.Net.Panel pnlDirectory;
        protected global::Ext.Net.Panel pnlWorking;
        protected global::Ext.Net.GridPanel gpnlWorking;
        protected global::Ext.Net.Store Store2;
        protected global::Ext.Net.Model Model3;
        protected global::Ext.Net.Panel pnlInspect;
        protected global::Ext.Net.GridPanel gpnlInspect;
        protected global::Ext.Net.Store Store1;
        protected global::Ext.Net.Model Model2;
    }
}
