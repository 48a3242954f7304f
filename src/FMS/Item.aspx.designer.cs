namespace ALSAREL.Site.FMS
{
    public partial class Item
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnItemId;
        protected global::Ext.Net.TreePanel PriceItemPara;
        protected global::Ext.Net.Panel Introduction;
    }
}
