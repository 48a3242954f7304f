namespace ALSAREL.Site.SiteManagement.PostManagement {

    public partial class CreateNewPost {

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager ResourceManager1;

        protected global::Ext.Net.Panel palCreat;

        protected global::Ext.Net.TreePanel TreeDepart;

        protected global::Ext.Net.TextField txtPOSITION_NAME;

        protected global::Ext.Net.TextField txtPOSITION_DSCR;

        protected global::Ext.Net.Button btnSave;

        protected global::Ext.Net.Button btnCancel;
    }
}
