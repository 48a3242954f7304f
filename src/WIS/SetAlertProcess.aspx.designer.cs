namespace ALSAREL.Site.WIS
{
    public partial class SetAlertProcess
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden PersonNum;
        protected global::Ext.Net.Panel Panel;
        protected global::Ext.Net.TextField alert_name;
        protected global::Ext.Net.Button BtnConfirm;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl top;
        protected global::Ext.Net.Panel Panel2;
        protected global::Ext.Net.Button Button1;
        protected global::Ext.Net.Button Button2;
    }
}
