namespace ALSAREL.Site.WMS
{
    public partial class Storage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hidJson;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpnlNeedStorageList;
        protected global::Ext.Net.Store sreNeedStorageList;
        protected global::Ext.Net.Model mdlNeedStorageList;
        protected global::Ext.Net.GridPanel gpnlCompleteStorageList;
        protected global::Ext.Net.DateField dfStart;
        protected global::Ext.Net.DateField dfEnd;
        protected global::Ext.Net.Store sreCompleteStorageList;
        protected global::Ext.Net.Model mdlCompleteStorageList;
    }
}
