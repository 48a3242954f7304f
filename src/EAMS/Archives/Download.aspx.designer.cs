namespace ALSAREL.Site.EAMS.Archives
{
    public partial class Download
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
