namespace ALSAREL.Site.WIS.Report
{
    public partial class dashboard
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
