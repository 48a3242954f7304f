namespace ALSAREL.Site.FMS
{
    public partial class OrderMaterialPriceDQG
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.Hidden hidOrderPID;

        protected global::Ext.Net.Hidden hidJson;

        protected global::Ext.Net.TreePanel tpnl;

        protected global::Ext.Net.TreeView TreeView;

        protected global::Ext.Net.GridPanel gpnl;

        protected global::Ext.Net.Store Store;

        protected global::Ext.Net.GridView GridView;

        protected global::Ext.Net.Button btnDelete;

        protected global::Ext.Net.Button NewbtnReplaceMaterial;
    }
}
