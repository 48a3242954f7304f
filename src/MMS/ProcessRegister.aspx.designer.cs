namespace ALSAREL.Site.MMS
{
    public partial class ProcessRegister
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.Hidden hdnOrderId;

        protected global::Ext.Net.Hidden hdnMaterialId;

        protected global::Ext.Net.Hidden hdnBillId;

        protected global::Ext.Net.Button Button2;

        protected global::Ext.Net.Button btnComplete;

        protected global::Ext.Net.TreePanel tpnlRegisterTask;

        protected global::Ext.Net.Button Button1;

        protected global::Ext.Net.Button btnRegister;

        protected global::Ext.Net.GridPanel gpnlProcess;

        protected global::Ext.Net.Store sreProcess;
    }
}
