namespace ALSAREL.Site.WIS_pad
{
    public partial class login
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputText username;

        protected global::System.Web.UI.HtmlControls.HtmlInputPassword password;
    }
}
