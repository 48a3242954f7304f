namespace ALSAREL.Site.QMS
{
    public partial class UnqualifiedRecordDetail
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hidJson;
        protected global::Ext.Net.Viewport Viewport1;
        protected global::Ext.Net.Panel plOrder;
        protected global::Ext.Net.GridPanel ElementGrid;
        protected global::Ext.Net.Toolbar Toolbar1;
        protected global::Ext.Net.Button btnOutbound;
        protected global::Ext.Net.Button btnRefresh;
        protected global::Ext.Net.Button btnExport;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.CheckboxSelectionModel CheckboxSelectionModel1;
        protected global::Ext.Net.GridPanel CompleteGrid;
        protected global::Ext.Net.DateField dfStart;
        protected global::Ext.Net.DateField dfEnd;
        protected global::Ext.Net.Button Button1;
        protected global::Ext.Net.GridView GridView2;
    }
}
