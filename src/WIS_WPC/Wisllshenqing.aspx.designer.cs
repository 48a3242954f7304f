namespace ALSAREL.Site.WIS_WPC
{
    public partial class Wisllshenqing
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdpg_id;
        protected global::Ext.Net.Hidden hdpgcode;
        protected global::Ext.Net.Hidden deptid;
        protected global::Ext.Net.Hidden pplanid;
        protected global::Ext.Net.TextField txtCode1;
        protected global::Ext.Net.TextField tfdll_userid;
        protected global::Ext.Net.TextField tfdll_username;
        protected global::Ext.Net.TextField dfStart;
        protected global::Ext.Net.TextField tfdll_code;
        protected global::Ext.Net.GridPanel gpPg;
        protected global::Ext.Net.Store Store3;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.GridPanel gpPg1;
        protected global::Ext.Net.Store Store1;
        protected global::Ext.Net.Column ljnum;
        protected global::Ext.Net.GridView GridView2;
        protected global::Ext.Net.Button BtnSave;
        protected global::Ext.Net.Button BtnCanel;
    }
}
