namespace ALSAREL.Site.WMS
{
    public partial class Wms_Lldck
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hidJson;
        protected global::Ext.Net.Hidden pgid;
        protected global::Ext.Net.TabPanel ygyj;
        protected global::Ext.Net.TextField txtCode1;
        protected global::Ext.Net.DateField dfEnd3;
        protected global::Ext.Net.DateField dfEnd4;
        protected global::Ext.Net.GridPanel gpnl;
        protected global::Ext.Net.Store Store1;
        protected global::Ext.Net.GridView GridView;
        protected global::Ext.Net.DateField dfStart1;
        protected global::Ext.Net.DateField dfStart2;
        protected global::Ext.Net.DateField dfEnd1;
        protected global::Ext.Net.DateField dfEnd2;
        protected global::Ext.Net.GridPanel gpnl1;
        protected global::Ext.Net.Store Store2;
    }
}
