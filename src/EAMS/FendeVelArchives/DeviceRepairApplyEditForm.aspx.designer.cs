namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class DeviceRepairApplyEditForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnParaJson;
        protected global::Ext.Net.FormPanel fpnlBasicInfo;
        protected global::Ext.Net.Hidden hdnPID;
        protected global::Ext.Net.Hidden hdnDepartment;
        protected global::Ext.Net.Hidden hdnClassification;
        protected global::Ext.Net.ComboBox cbxClassification;
        protected global::Ext.Net.ComboBox cbxRepairLevel;
        protected global::Ext.Net.Button btnSave;
    }
}
