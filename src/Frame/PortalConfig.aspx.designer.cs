namespace ALSAREL.Site.Frame
{
    public partial class PortalConfig
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden hdnID;

        protected global::Ext.Net.SelectBox sbxColumn;

        protected global::Ext.Net.Portal ptlPreview;
    }
}
