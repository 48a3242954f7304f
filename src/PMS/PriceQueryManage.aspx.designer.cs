namespace ALSAREL.Site.PMS
{
    public partial class PriceQueryManage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hidSubPageID;
        protected global::Ext.Net.Hidden hidBatchCode;
        protected global::Ext.Net.Hidden hidMaterialId;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpPriceQuery;
        protected global::Ext.Net.Store srePriceQuery;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.Toolbar Toolbar4;
        protected global::Ext.Net.SelectBox sbxBatchCode;
        protected global::Ext.Net.SelectBox sbxMaterial;
        protected global::Ext.Net.TextField txtSpecId;
        protected global::Ext.Net.TextField txtSpecName;
        protected global::Ext.Net.PagingToolbar PagingToolBar1;
        protected global::Ext.Net.GridPanel gpPriceQuerySubmit;
        protected global::Ext.Net.DateField dfStart;
        protected global::Ext.Net.DateField dfEnd;
        protected global::Ext.Net.Button Button1;
        protected global::Ext.Net.GridView GridView2;
        protected global::Ext.Net.PagingToolbar PagingToolBar2;
        protected global::Ext.Net.Window winPriceQuery;
        protected global::Ext.Net.FormPanel RegistForm;
        protected global::Ext.Net.DateField dfDate;
        protected global::Ext.Net.TextArea txtNote;
        protected global::Ext.Net.Button btnSave;
        protected global::Ext.Net.Button btnCancel;
    }
}
