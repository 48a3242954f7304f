namespace ALSAREL.Site.MMS
{
    public partial class ManufactureOrder
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.Button Button1;

        protected global::Ext.Net.Button btnAppoint;

        protected global::Ext.Net.TreePanel tpnlUnAcceptTask;

        protected global::Ext.Net.Button Button2;

        protected global::Ext.Net.Button btnUnAppoint;

        protected global::Ext.Net.TreePanel tpnlAcceptTask;

        protected global::Ext.Net.TreeStore TreeStore1;

        protected global::Ext.Net.Model Model2;
    }
}
