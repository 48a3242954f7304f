namespace ALSAREL.Site.WIS.Report
{
    public partial class dashboard2
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
