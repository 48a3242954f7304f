namespace ALSAREL.Site.WIS
{
    public partial class AlertSet
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel GridPanel;
        protected global::Ext.Net.Store Store;
        protected global::Ext.Net.ImageCommandColumn colDelete;
        protected global::Ext.Net.GridView GridView;
    }
}
