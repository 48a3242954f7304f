namespace ALSAREL.Site.PMS
{
    public partial class PriceQueryShow
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
