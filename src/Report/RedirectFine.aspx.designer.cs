namespace ALSAREL.Site.Report
{
    public partial class RedirectFine
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
