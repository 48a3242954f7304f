namespace ALSAREL.Site.BOM
{
    public partial class SelectMaterial
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.GridPanel gpnlProduct;
    }
}
