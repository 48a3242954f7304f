namespace ALSAREL.Site.WIS_pad
{
    public partial class FixList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.GridPanel gpTask;
        protected global::Ext.Net.Store dpg;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.GridPanel gpTaskSubmit;
        protected global::Ext.Net.Store ypg;
        protected global::Ext.Net.GridView GridView4;
    }
}
