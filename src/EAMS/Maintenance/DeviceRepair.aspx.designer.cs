namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class DeviceRepair
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnRepairId;
        protected global::Ext.Net.TreePanel tpnlDeviceType;
        protected global::Ext.Net.TreePanel tpnlDept;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpnlDeviceRepair;
        protected global::Ext.Net.Store sreDeviceRepair;
        protected global::Ext.Net.Model mdlDeviceLedger;
        protected global::Ext.Net.RowExpander RowExpander1;
        protected global::Ext.Net.Window winDetail;
        protected global::Ext.Net.FormPanel fplDetail;
        protected global::Ext.Net.Hidden hdnPid;
        protected global::Ext.Net.Hidden hdnDeviceId;
        protected global::ALSAREL.Site.UserControls.Device.wucChooseDevice wucChooseDevice;
        protected global::Ext.Net.Button btnSave;
        protected global::Ext.Net.Button btnClose;
        protected global::Ext.Net.Window winCost;
        protected global::Ext.Net.FormPanel fpnlCost;
        protected global::Ext.Net.Button btnSaveCost;
        protected global::Ext.Net.Button btnCloseCost;
        protected global::Ext.Net.TextField tfdCostName;
        protected global::Ext.Net.NumberField tfdCostNum;
        protected global::Ext.Net.TextArea tfdCostRemark;
        protected global::Ext.Net.GridPanel gpnlCost;
        protected global::Ext.Net.Store sreCost;
        protected global::Ext.Net.Model Model1;
    }
}
