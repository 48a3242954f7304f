namespace ALSAREL.Site.WIS_WPC
{
    public partial class Wisuserbg
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager ResourceManager1;
        protected global::Ext.Net.Hidden pgid;
        protected global::Ext.Net.Hidden pplanid;
        protected global::Ext.Net.Hidden pgcode;
        protected global::Ext.Net.Hidden bgusername;
        protected global::Ext.Net.Hidden pgdevicename;
        protected global::Ext.Net.Hidden pgtype;
        protected global::Ext.Net.GridPanel pgdinfo;
        protected global::Ext.Net.Store Store2;
        protected global::Ext.Net.GridView GridView2;
    }
}
