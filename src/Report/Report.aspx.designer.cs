namespace ALSAREL.Site.Report
{
    public partial class Report
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
