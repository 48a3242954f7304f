namespace ALSAREL.Site.WIS
{
    public partial class WisTaskDispatching
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden hidJson;

        protected global::Ext.Net.Hidden hidOrderAddPageID;

        protected global::Ext.Net.Hidden jhMaterialId;

        protected global::Ext.Net.Hidden jhPplanCode;

        protected global::Ext.Net.Panel pnlTask;

        protected global::Ext.Net.GridPanel gpTask;

        protected global::Ext.Net.GridView GridView1;

        protected global::Ext.Net.Grouping Grouping2;

        protected global::Ext.Net.GridPanel gpnlTaskDetail;

        protected global::Ext.Net.Store StoreTaskDetail;

        protected global::Ext.Net.RowExpander rowExpander;
    }
}
