namespace ALSAREL.Site.Frame
{
    public partial class Home
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager ResourceManager1;
    }
}
