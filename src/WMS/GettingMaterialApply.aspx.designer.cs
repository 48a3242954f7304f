namespace ALSAREL.Site.WMS
{
    public partial class GettingMaterialApply
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.Hidden parent_guid;

        protected global::Ext.Net.Hidden pg_num;

        protected global::Ext.Net.Hidden personid;

        protected global::Ext.Net.GridPanel gpnl;

        protected global::Ext.Net.NumberField ApplySetNum;

        protected global::Ext.Net.Button btnDelete;

        protected global::Ext.Net.Store store;

        protected global::Ext.Net.GridView GridView;

        protected global::Ext.Net.PagingToolbar PagingToolBar;

        protected global::Ext.Net.FormPanel FormPanel2;

        protected global::Ext.Net.TextField apply_person;

        protected global::Ext.Net.Button BtnConfirm;

        protected global::Ext.Net.Button CanelSave;
    }
}
