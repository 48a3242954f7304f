namespace ALSAREL.Site.WIS_WPC
{
    public partial class Bglogin
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl label1;
    }
}
