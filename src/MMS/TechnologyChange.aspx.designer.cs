namespace ALSAREL.Site.MMS
{
    public partial class TechnologyChange
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
