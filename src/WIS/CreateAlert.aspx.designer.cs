namespace ALSAREL.Site.WIS
{
    public partial class CreateAlert
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager ResourceManager1;
        protected global::Ext.Net.FormPanel FormPanel;
        protected global::Ext.Net.TextArea alert_name;
        protected global::Ext.Net.FormPanel FormPanel2;
        protected global::Ext.Net.Button BtnConfirm;
        protected global::Ext.Net.Button CanelSave;
    }
}
