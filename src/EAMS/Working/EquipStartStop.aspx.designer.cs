namespace ALSAREL.Site.EAMS.Working
{
    public partial class EquipStartStop
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnDeviceClassification;
        protected global::Ext.Net.Hidden hdnDepartment;
        protected global::Ext.Net.Hidden hdnEquipId;
        protected global::Ext.Net.Hidden hdnEquipName;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.TreePanel tpnlDeviceClassification;
        protected global::Ext.Net.TreePanel tpnlInstitution;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpnlEquip;
        protected global::Ext.Net.GridPanel gpnlEquipDetail;
        protected global::Ext.Net.Store sreEquipDetail;
        protected global::Ext.Net.Window WinAdd;
        protected global::Ext.Net.Hidden HidNum;
        protected global::Ext.Net.FormPanel fpnlEquipStartStopDetail;
        protected global::Ext.Net.Toolbar Toolbar4;
        protected global::Ext.Net.Button btnEquipStartStopDetailAdd;
        protected global::Ext.Net.TextField txtDeviceNo;
        protected global::Ext.Net.TextField txtDeviceName;
        protected global::Ext.Net.SelectBox sbxType;
        protected global::Ext.Net.DateField dfPlanDate;
        protected global::Ext.Net.DateField dfActualDate;
        protected global::Ext.Net.SelectBox sbxReason;
        protected global::Ext.Net.Store sreDeviceStartStopReason;
        protected global::Ext.Net.Model mdlDeviceStartStopReason;
        protected global::Ext.Net.TextArea txtRemark;
        protected global::Ext.Net.TextField txtPid;
    }
}
