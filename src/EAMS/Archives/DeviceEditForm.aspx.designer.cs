namespace ALSAREL.Site.EAMS.Archives
{
    public partial class DeviceEditForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnParaJson;
        protected global::Ext.Net.FormPanel fpnlBasicInfo;
        protected global::Ext.Net.Hidden hdnPID;
        protected global::Ext.Net.Hidden hdnDepartment;
        protected global::Ext.Net.Hidden hdnClassification;
        protected global::Ext.Net.DropDownField ddfDepartment;
        protected global::Ext.Net.TreePanel tpnlDepartment;
        protected global::Ext.Net.DropDownField ddlClassification;
        protected global::Ext.Net.TreePanel tpnlSort;
        protected global::Ext.Net.ComboBox cbxStatusName;
        protected global::Ext.Net.Button btnSave;
    }
}
