namespace ALSAREL.Site.WIS_WPC
{
    public partial class PgdReport
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
    }
}
