namespace ALSAREL.Site.SiteManagement.OrganizaManagement
{
    public partial class CreateOrganiza
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager CreateOrganizaManage;
        protected global::Ext.Net.Panel CreateOrganMPanel;
        protected global::Ext.Net.TextField txtParentName;
        protected global::Ext.Net.TextField txtCode;
        protected global::Ext.Net.TextField txtName;
        protected global::Ext.Net.Checkbox cbscdept;
        protected global::Ext.Net.Checkbox cbEnable;
        protected global::Ext.Net.TextArea txtRemark;
        protected global::Ext.Net.Button SaveOrganiza;
        protected global::Ext.Net.Button CanelSave;
    }
}
