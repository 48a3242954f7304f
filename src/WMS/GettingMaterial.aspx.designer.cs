namespace ALSAREL.Site.WMS
{
    public partial class GettingMaterial
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.GridPanel gpnl;

        protected global::Ext.Net.DateField startDt1;

        protected global::Ext.Net.DateField endDt1;

        protected global::Ext.Net.ComboBox cbxMaterialType;

        protected global::Ext.Net.Button btnCheck1;

        protected global::Ext.Net.Store store;

        protected global::Ext.Net.GridView GridView;

        protected global::Ext.Net.PagingToolbar PagingToolBar;

        protected global::Ext.Net.GridPanel gpnl2;

        protected global::Ext.Net.DateField startDt2;

        protected global::Ext.Net.DateField endDt2;

        protected global::Ext.Net.Button btnCheck2;

        protected global::Ext.Net.Store store2;

        protected global::Ext.Net.GridView GridView1;

        protected global::Ext.Net.PagingToolbar PagingToolBar1;
    }
}
