namespace ALSAREL.Site.QMS.Test
{
    public partial class Testd
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Viewport Viewport1;
        protected global::Ext.Net.GridPanel GridPanel1;
    }
}
