namespace ALSAREL.Site.CS
{
    public partial class QueryPara
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden hdnQueryId;

        protected global::Ext.Net.Hidden hdnJson;

        protected global::Ext.Net.Panel pnlDisplay;

        protected global::Ext.Net.FormPanel fpnlDisplay;

        protected global::Ext.Net.SelectBox sbxLayout;

        protected global::Ext.Net.NumberField nfdMargin;

        protected global::Ext.Net.NumberField nfdPadding;

        protected global::Ext.Net.GridPanel gpnlParaList;

        protected global::Ext.Net.Button btnInParaRemove;

        protected global::Ext.Net.Panel pnlPreview;

        protected global::Ext.Net.FormPanel fplDataSource;

        protected global::Ext.Net.Button btnSave;

        protected global::Ext.Net.Window winEditor;

        protected global::Ext.Net.FormPanel fpnlDetail;

        protected global::Ext.Net.SelectBox sbxIOType;

        protected global::Ext.Net.SelectBox sbxParaType;

        protected global::Ext.Net.Store sreParaType;
    }
}
