namespace ALSAREL.Site.WIS
{
    public partial class WisBomVersion
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden CurrentMaterialID;
        protected global::Ext.Net.Hidden BomMaterialId;
        protected global::Ext.Net.Hidden BomMaterialIds;
        protected global::Ext.Net.Hidden BomversionId;
        protected global::Ext.Net.Hidden oldmaterialId;
        protected global::Ext.Net.Hidden oldbomverId;
        protected global::Ext.Net.GridPanel pnlSection;
        protected global::Ext.Net.Store Store2;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.Panel pnl;
        protected global::Ext.Net.GridPanel gpnl;
        protected global::Ext.Net.Button btnAddBomversion;
        protected global::Ext.Net.Button btnEditBomversion;
        protected global::Ext.Net.Button btnDeleteBomversion;
        protected global::Ext.Net.Store Store;
        protected global::Ext.Net.GridView GridView;
        protected global::Ext.Net.GridPanel gpnlBill;
        protected global::Ext.Net.Button btnAddBomBill;
        protected global::Ext.Net.Button btnEditBomBill;
        protected global::Ext.Net.Button btnDeleteBomBill;
        protected global::Ext.Net.Button btncopybom;
        protected global::Ext.Net.Store StoreBill;
        protected global::Ext.Net.GridView GridViewBill;
    }
}
