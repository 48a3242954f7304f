namespace ALSAREL.Site.SiteManagement.OrganizaManagement
{
    public partial class EditOrganiza
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager EditOrganizaManager;
        protected global::Ext.Net.FormPanel EditOrganPanel;
        protected global::Ext.Net.TextField txtCode;
        protected global::Ext.Net.TextField txtName;
        protected global::Ext.Net.Checkbox cbscdept;
        protected global::Ext.Net.Checkbox cbEnable;
        protected global::Ext.Net.TextArea txtRemark;
        protected global::Ext.Net.Button BtnEditOrganiza;
        protected global::Ext.Net.Button CanelSave;
    }
}
