namespace ALSAREL.Site.MMS
{
    public partial class MaterialAppoint
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.Hidden hidMenuID;

        protected global::Ext.Net.Button Button2;

        protected global::Ext.Net.Button btnAppoint;

        protected global::Ext.Net.TreePanel tpnlUnAppointTask;

        protected global::Ext.Net.Button Button3;

        protected global::Ext.Net.Button Button4;

        protected global::Ext.Net.Button btnUnAppoint;

        protected global::Ext.Net.TreePanel tpnlAppointTask;
    }
}
