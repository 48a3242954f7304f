namespace ALSAREL.Site.WMS
{
    public partial class Delivery
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden hidJson;

        protected global::Ext.Net.Hidden hdnJson;

        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;

        protected global::Ext.Net.GridPanel gpnlNeedOutboundList;

        protected global::Ext.Net.Store sreNeedOutboundList;

        protected global::Ext.Net.Model mdlNeedOutboundList;

        protected global::Ext.Net.GridPanel gpnlCompleteOutboundList;

        protected global::Ext.Net.DateField dfStart;

        protected global::Ext.Net.DateField dfEnd;

        protected global::Ext.Net.Store sreCompleteOutboundList;

        protected global::Ext.Net.Model Model1;
    }
}
