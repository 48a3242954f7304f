namespace ALSAREL.Site.WIS_pad
{
    public partial class Checklogin
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnUserId;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl label2;
    }
}
