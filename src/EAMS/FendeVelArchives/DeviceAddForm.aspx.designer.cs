namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class DeviceAddForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnParaJson;
        protected global::Ext.Net.FormPanel fpnlBasicInfo;
        protected global::Ext.Net.Hidden hdnPID;
        protected global::Ext.Net.Hidden hdnDepartment;
        protected global::Ext.Net.Hidden hdnClassification;
        protected global::Ext.Net.ComboBox cbxClassification;
        protected global::Ext.Net.ComboBox cbxDeviceCareType;
        protected global::Ext.Net.DateField DateField1;
        protected global::Ext.Net.DateField DateField2;
        protected global::Ext.Net.DateField DateField4;
        protected global::Ext.Net.DateField DateField5;
        protected global::Ext.Net.Button btnSave;
    }
}
