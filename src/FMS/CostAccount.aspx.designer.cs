namespace ALSAREL.Site.FMS
{
    public partial class CostAccount
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
