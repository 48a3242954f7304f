namespace ALSAREL.Site.PMS
{
    public partial class PriceQueryManageDetailSelect
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.Hidden hidId;

        protected global::Ext.Net.Hidden hidName;

        protected global::Ext.Net.GridPanel gpPriceQuerySelect;

        protected global::Ext.Net.Store Store1;

        protected global::Ext.Net.GridView GridView2;

        protected global::Ext.Net.CheckboxSelectionModel CheckboxSelectionModel2;

        protected global::Ext.Net.Toolbar Toolbar1;

        protected global::Ext.Net.Button btnAdd;
    }
}
