namespace ALSAREL.Site.Frame
{
    public partial class SignOut
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
