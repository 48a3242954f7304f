namespace ALSAREL.Site.WIS_WPC
{
    public partial class lzdprint
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FastReport.Web.WebReport WebReport1;
    }
}
