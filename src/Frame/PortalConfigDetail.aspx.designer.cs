namespace ALSAREL.Site.Frame
{
    public partial class PortalConfigDetail
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.Hidden hdnJson;

        protected global::Ext.Net.FormPanel fplContent;

        protected global::Ext.Net.Hidden hdnID;

        protected global::Ext.Net.Hidden hdnPID;

        protected global::Ext.Net.Hidden SEQ_NO;

        protected global::Ext.Net.SelectBox sbxContent;

        protected global::Ext.Net.TextField tfdTitle;

        protected global::Ext.Net.NumberField nfdHeight;
    }
}
