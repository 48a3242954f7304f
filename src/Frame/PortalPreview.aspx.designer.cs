namespace ALSAREL.Site.Frame
{
    public partial class PortalPreview
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.Hidden hdnID;

        protected global::Ext.Net.Hidden hdnPID;
    }
}
