namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class DeviceRepairTaskDetail
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Toolbar Toolbar3;
        protected global::Ext.Net.Button btnAddSave;
        protected global::Ext.Net.Button btnSubmit;
        protected global::Ext.Net.Panel pnlOrderManage;
        protected global::Ext.Net.FormPanel fpnlOrder;
        protected global::Ext.Net.Hidden hdnPid;
        protected global::Ext.Net.Hidden hdnDeviceId;
        protected global::Ext.Net.Hidden Hidden1;
        protected global::ALSAREL.Site.UserControls.Device.wucChooseDevice wucChooseDevice;
        protected global::Ext.Net.TextField txtPlanName;
        protected global::Ext.Net.TextField txtPlanId;
        protected global::Ext.Net.SelectBox sbxInspectRecordDept;
        protected global::Ext.Net.Store StoreCBXFaultyID;
        protected global::Ext.Net.Model Model1;
        protected global::Ext.Net.Panel Panel2;
        protected global::Ext.Net.GridPanel gpnlOrder;
        protected global::Ext.Net.GridView GridView4;
    }
}
