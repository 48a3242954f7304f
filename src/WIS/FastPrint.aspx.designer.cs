namespace ALSAREL.Site.WIS
{
    public partial class FastPrint
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FastReport.Web.WebReport WebReport1;
    }
}
