namespace ALSAREL.Site.WIS
{
    public partial class ParameterSet
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden CurrentMaterialID;
        protected global::Ext.Net.Hidden materialid;
        protected global::Ext.Net.Hidden bomverid;
        protected global::Ext.Net.Hidden probillid;
        protected global::Ext.Net.Hidden profid;
        protected global::Ext.Net.Hidden Hidden1;
        protected global::Ext.Net.GridPanel listplan;
        protected global::Ext.Net.Store Store1;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.Panel pnl;
        protected global::Ext.Net.GridPanel materialplan;
        protected global::Ext.Net.Store Store2;
        protected global::Ext.Net.GridView GridView;
        protected global::Ext.Net.GridPanel producePlan;
        protected global::Ext.Net.Store Store3;
        protected global::Ext.Net.Model ngreason;
        protected global::Ext.Net.GridView GridView2;
    }
}
