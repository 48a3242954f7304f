namespace ALSAREL.Site.Frame
{
    public partial class Login
    {
        protected global::System.Web.UI.WebControls.Image imgLogo;
        protected global::Ext.Net.FormPanel FormPanel1;
        protected global::Ext.Net.SelectBox sbxUserType;
        protected global::Ext.Net.TextField txtUserName;
        protected global::Ext.Net.TextField txtPassword;
        protected global::Ext.Net.Checkbox cbxRemember;
        protected global::Ext.Net.Button btnSubmit;
        protected global::Ext.Net.Button btnRegister;
        protected global::Ext.Net.Window winDetailSelect;
        protected global::Ext.Net.FormPanel FormPanel5;
        protected global::Ext.Net.TextField txtGrant;
        protected global::Ext.Net.Button Button1;
    }
}
