namespace ALSAREL.Site.Frame
{
    public partial class Portal
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Portal ptlPreview;
    }
}
