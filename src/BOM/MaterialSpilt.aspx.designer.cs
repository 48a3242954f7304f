namespace ALSAREL.Site.BOM
{
    public partial class MaterialSpilt
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden Num;
        protected global::Ext.Net.Viewport f;
        protected global::Ext.Net.FormPanel fpnl;
        protected global::Ext.Net.TextField wucMaterial;
        protected global::Ext.Net.Button btnQuery;
        protected global::Ext.Net.GridPanel gpnl;
        protected global::Ext.Net.Store Store;
        protected global::Ext.Net.Button btnSpilt;
        protected global::Ext.Net.Button btnMerge;
        protected global::Ext.Net.GridView GridView;
        protected global::Ext.Net.Window SpiltWin;
        protected global::Ext.Net.FormPanel SpiltForm;
        protected global::Ext.Net.NumberField SpiltStock;
        protected global::Ext.Net.NumberField SpiltNum1;
        protected global::Ext.Net.NumberField SpiltNum2;
        protected global::Ext.Net.Button btnAdd;
        protected global::Ext.Net.Button btnDelete;
        protected global::Ext.Net.Button btnSpiltSave;
    }
}
