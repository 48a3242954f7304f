namespace ALSAREL.Site.WIS_report
{
    public partial class WISbgdetail
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager ResourceManager1;
        protected global::Ext.Net.GridPanel pgdinfo;
        protected global::Ext.Net.Store Store2;
        protected global::Ext.Net.DateField dfStart1;
        protected global::Ext.Net.DateField dfStart2;
        protected global::Ext.Net.GridView GridView2;
    }
}
