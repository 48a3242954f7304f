namespace ALSAREL.Site.BOM
{
    public partial class SelectProcess
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.GridPanel gpnlProduct;
    }
}
