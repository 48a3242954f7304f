namespace ALSAREL.Site.WIS_report
{
    public partial class WIScheck
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden status;

        protected global::Ext.Net.Hidden bg_user_id;

        protected global::Ext.Net.TabPanel ygyj;

        protected global::Ext.Net.TextField bg_user;

        protected global::Ext.Net.DateField dfStart1;

        protected global::Ext.Net.DateField dfStart2;

        protected global::Ext.Net.GridPanel gpTask;

        protected global::Ext.Net.GridView GridView1;

        protected global::Ext.Net.GridPanel gpTaskSubmit;

        protected global::Ext.Net.GridView GridView4;
    }
}
