namespace ALSAREL.Site.EAMS.Working
{
    public partial class DeviceSelect
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hdnDeviceClassification;
        protected global::Ext.Net.Hidden hdnDepartment;
        protected global::Ext.Net.Hidden hidApplyId;
        protected global::Ext.Net.Hidden hidApplyName;
        protected global::Ext.Net.TreePanel tpnlDeviceClassification;
        protected global::Ext.Net.TreePanel tpnlInstitution;
        protected global::Ext.Net.GridPanel gpnlDeviceSelect;
        protected global::Ext.Net.GridView GridView2;
        protected global::Ext.Net.CheckboxSelectionModel CheckboxSelectionModel2;
        protected global::Ext.Net.Toolbar Toolbar1;
        protected global::Ext.Net.Button btnAdd;
    }
}
