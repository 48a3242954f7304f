namespace ALSAREL.Site.WIS_WPC
{
    public partial class Wispgdbg
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager ResourceManager1;
        protected global::Ext.Net.Hidden pgdid;
        protected global::Ext.Net.Hidden materid;
        protected global::Ext.Net.Hidden ischangeuser;
        protected global::Ext.Net.Hidden file_path;
        protected global::Ext.Net.Hidden file_name;
        protected global::Ext.Net.Hidden hdpg_id;
        protected global::Ext.Net.Hidden hdpgcode;
        protected global::Ext.Net.Hidden pg_id;
        protected global::Ext.Net.Hidden _userid;
        protected global::Ext.Net.Hidden _username;
        protected global::Ext.Net.Hidden _deptid;
        protected global::Ext.Net.Hidden _pplanid;
        protected global::Ext.Net.TextField txtCode1;
        protected global::Ext.Net.GridPanel pplan1;
        protected global::Ext.Net.Store Store1;
        protected global::Ext.Net.GridView GridView3;
        protected global::Ext.Net.GridPanel GridPanel2;
        protected global::Ext.Net.Store Store3;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.GridPanel GridPanel1;
        protected global::Ext.Net.Store Store2;
        protected global::Ext.Net.GridView GridView2;
        protected global::Ext.Net.Panel pnl;
        protected global::Ext.Net.Panel selution;
        protected global::Ext.Net.TextField bguser;
        protected global::Ext.Net.TextField bgnum_1;
        protected global::Ext.Net.Button Button1;
    }
}
