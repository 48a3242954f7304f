namespace ALSAREL.Site.FMS
{
    public partial class ParaEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
