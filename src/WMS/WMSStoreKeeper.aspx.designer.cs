namespace ALSAREL.Site.WMS
{
    public partial class WmsstoreKeeper
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden StoreKeeperId;
        protected global::Ext.Net.Hidden StoreKeeperIds;
        protected global::Ext.Net.Hidden WarehouseCode;
        protected global::Ext.Net.GridPanel WarehousenameList;
        protected global::Ext.Net.Store Store;
        protected global::Ext.Net.Model WarehouseList;
        protected global::Ext.Net.Panel pnl;
        protected global::Ext.Net.GridPanel gpnl;
        protected global::Ext.Net.Button btnAdd;
        protected global::Ext.Net.Button btnEdit;
        protected global::Ext.Net.Button btnDel;
        protected global::Ext.Net.Store Store1;
    }
}
