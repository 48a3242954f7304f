namespace ALSAREL.Site.MMS
{
    public partial class ProcessRegisterDetail
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.Hidden hdnId;

        protected global::Ext.Net.FormPanel fpnlAdd;

        protected global::Ext.Net.NumberField tfdTime;

        protected global::Ext.Net.ComboBox cbxStatus;

        protected global::Ext.Net.TextArea tarContent;

        protected global::Ext.Net.Button btnRegister;

        protected global::Ext.Net.GridPanel gpnlProcess;

        protected global::Ext.Net.Store sreProcess;
    }
}
