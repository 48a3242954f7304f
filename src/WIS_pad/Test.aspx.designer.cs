namespace ALSAREL.Site.WIS_pad
{
    public partial class Test
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager ResourceManager1;
        protected global::Ext.Net.Hidden pplan;
        protected global::Ext.Net.Hidden pgdid;
        protected global::Ext.Net.GridPanel GridPanel1;
        protected global::Ext.Net.Store Store2;
        protected global::Ext.Net.GridView GridView2;
        protected global::Ext.Net.GridPanel plantop;
        protected global::Ext.Net.Store Store1;
        protected global::Ext.Net.GridPanel tpnlDeviceCareClassify;
        protected global::Ext.Net.Store Store;
        protected global::Ext.Net.GridView GridView3;
    }
}
