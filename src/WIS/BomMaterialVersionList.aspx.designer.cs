namespace ALSAREL.Site.WIS
{
    public partial class BomMaterialVersionList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.GridPanel gpnlItem;
    }
}
