namespace ALSAREL.Site.WIS_WPC
{
    public partial class Viewfile
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
