namespace ALSAREL.Site.WIS
{
    public partial class MaterialInList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden levelid;
        protected global::Ext.Net.GridPanel gpnlProduct;
    }
}
