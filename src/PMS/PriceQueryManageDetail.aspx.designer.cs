namespace ALSAREL.Site.PMS
{
    public partial class PriceQueryManageDetail
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hidId;
        protected global::Ext.Net.Hidden hidName;
        protected global::Ext.Net.Toolbar Toolbar3;
        protected global::Ext.Net.Button btnAddSave;
        protected global::Ext.Net.Button btnDelete;
        protected global::Ext.Net.Button btnSubmit;
        protected global::Ext.Net.Toolbar Toolbar2;
        protected global::Ext.Net.TextField txtPriceQueryName;
        protected global::Ext.Net.Button btnAddPcureQuerySelect;
        protected global::Ext.Net.GridPanel gpPriceQueryDetail;
        protected global::Ext.Net.Store srePriceQuery;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.Grouping Grouping1;
        protected global::Ext.Net.Toolbar Toolbar4;
        protected global::Ext.Net.SelectBox sbxMaterial;
        protected global::Ext.Net.TextField txtSpecId;
        protected global::Ext.Net.TextField txtSpecName;
        protected global::Ext.Net.GridPanel gpPriceQuerySelect;
        protected global::Ext.Net.Store Store1;
        protected global::Ext.Net.GridView GridView2;
        protected global::Ext.Net.CheckboxSelectionModel CheckboxSelectionModel2;
        protected global::Ext.Net.Toolbar Toolbar1;
        protected global::Ext.Net.SelectBox sbxBatchCode;
        protected global::Ext.Net.PagingToolbar PagingToolBar2;
    }
}
