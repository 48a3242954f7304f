namespace ALSAREL.Site.WIS
{
    public partial class Printlzd
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.GridPanel gpnl2;
        protected global::Ext.Net.DateField dfstart;
        protected global::Ext.Net.DateField dfend;
        protected global::Ext.Net.Store store;
        protected global::Ext.Net.Model Model1;
    }
}
