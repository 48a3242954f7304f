namespace ALSAREL.Site.WIS
{
    public partial class TaskAssignmentTest
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hidJson;
        protected global::Ext.Net.Hidden hidOrderAddPageID;
        protected global::Ext.Net.Hidden bomver_id;
        protected global::Ext.Net.Hidden jhPplanCode;
        protected global::Ext.Net.GridPanel gpnlTaskDetail;
        protected global::Ext.Net.Store StoreTaskDetail;
        protected global::Ext.Net.GridPanel gpnl;
        protected global::Ext.Net.Button Button4;
        protected global::Ext.Net.NumberField nowpg;
        protected global::Ext.Net.Button Button2;
        protected global::Ext.Net.Button Button3;
        protected global::Ext.Net.Store Store;
        protected global::Ext.Net.GridView GridView2;
    }
}
