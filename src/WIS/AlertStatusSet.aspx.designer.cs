namespace ALSAREL.Site.WIS
{
    public partial class AlertStatusSet
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl type;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl person;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl time;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl msg;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radio1;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radio2;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radio3;
        protected global::Ext.Net.FormPanel FormPanel1;
        protected global::Ext.Net.Button Button1;
        protected global::Ext.Net.Button Button2;
    }
}
