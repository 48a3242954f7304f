namespace ALSAREL.Site.WIS.Report
{
    public partial class pgdreprot
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;

        protected global::System.Web.UI.ScriptManager ScriptManager1;
    }
}
