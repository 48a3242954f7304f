namespace ALSAREL.Site.WIS
{
    public partial class DeviceList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnSort_Id;
        protected global::Ext.Net.TreePanel treePanelDEVICE_SORT;
        protected global::Ext.Net.GridPanel Device;
        protected global::Ext.Net.Store DeviceStore;
        protected global::Ext.Net.GridView GridView;
    }
}
