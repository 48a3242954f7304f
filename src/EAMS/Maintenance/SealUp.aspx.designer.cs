namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class SealUp
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnDeviceID;
        protected global::Ext.Net.Hidden hdnDeviceClassification;
        protected global::Ext.Net.Hidden hdnDepartment;
        protected global::Ext.Net.Hidden hdSealID;
        protected global::Ext.Net.TreePanel tpnlDeviceClassification;
        protected global::Ext.Net.TreePanel tpnlInstitution;
        protected global::Ext.Net.GridPanel gpnl;
        protected global::Ext.Net.Store Store;
        protected global::Ext.Net.Button btnAddSeal;
        protected global::Ext.Net.Button btnEditSeal;
        protected global::Ext.Net.Button btnDeleteSeal;
        protected global::Ext.Net.Button btnAddSealDischarge;
        protected global::Ext.Net.GridPanel gpnlDisCharge;
        protected global::Ext.Net.Store StoreDisCharge;
        protected global::Ext.Net.Button btnAddDisCharge;
        protected global::Ext.Net.Button btnEditDisCharge;
        protected global::Ext.Net.Button btnDeleteDisCharge;
        protected global::Ext.Net.Window SealEditWin;
        protected global::Ext.Net.FormPanel SealEditForm;
        protected global::Ext.Net.DisplayField dpfDeviceNo;
        protected global::Ext.Net.DisplayField dpfDeviceName;
        protected global::Ext.Net.TextField tfdSealID;
        protected global::Ext.Net.TextField tfdSealName;
        protected global::Ext.Net.ComboBox cbxSealType;
        protected global::Ext.Net.DateField tfdCreateTime;
        protected global::Ext.Net.TextField tfdSealPosition;
        protected global::Ext.Net.TextField tfdRemark;
        protected global::Ext.Net.TextField tfdDevicePID;
        protected global::Ext.Net.Button btnSaveSeal;
        protected global::Ext.Net.Window DisChargeEditWin;
        protected global::Ext.Net.FormPanel DisChargeEditForm;
        protected global::Ext.Net.DisplayField dpfDeviceNoDis;
        protected global::Ext.Net.DisplayField dpfDeviceNameDis;
        protected global::Ext.Net.TextField tfdSealIDDis;
        protected global::Ext.Net.DisplayField tfdSealNameDisDis;
        protected global::Ext.Net.DisplayField dpfPositionDis;
        protected global::Ext.Net.TextField tfdPositionDis;
        protected global::Ext.Net.TextField tfdDisChargeIDDis;
        protected global::Ext.Net.DateField tfdTimeDis;
        protected global::Ext.Net.NumberField tfdNumDis;
        protected global::Ext.Net.TextArea tfdSituationDis;
        protected global::Ext.Net.TextArea tfdResultDis;
        protected global::Ext.Net.TextField tfdRemarkDis;
        protected global::Ext.Net.TextField tfdDeviceIDDis;
        protected global::Ext.Net.TextField tfdCheckPersonDis;
        protected global::Ext.Net.TextField tfdResponsePersonDis;
        protected global::Ext.Net.TextField tfdRecordPersonDis;
        protected global::Ext.Net.DateField tfdRecordTimeDis;
        protected global::Ext.Net.Button btnSaveDischarge;
    }
}
