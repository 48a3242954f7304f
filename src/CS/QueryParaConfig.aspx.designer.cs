namespace ALSAREL.Site.CS
{
    public partial class QueryParaConfig
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden hdnQueryId;

        protected global::Ext.Net.Hidden hdnJson;

        protected global::Ext.Net.GridPanel gpnlInPara;

        protected global::Ext.Net.Button btnInParaRemove;

        protected global::Ext.Net.GridPanel gpnlOutPara;

        protected global::Ext.Net.Button btnOutParaRemove;

        protected global::Ext.Net.Panel pnlDisplay;

        protected global::Ext.Net.FormPanel fpnlDisplay;

        protected global::Ext.Net.SelectBox sbxLayout;

        protected global::Ext.Net.NumberField nfdMargin;

        protected global::Ext.Net.NumberField nfdPadding;

        protected global::Ext.Net.GridPanel gpnlParaList;

        protected global::Ext.Net.Panel pnlPreview;

        protected global::Ext.Net.FormPanel fpnlPreview;

        protected global::Ext.Net.FormPanel fplDetail;

        protected global::Ext.Net.Button btnSave;

        protected global::Ext.Net.Window winEditor;
    }
}
