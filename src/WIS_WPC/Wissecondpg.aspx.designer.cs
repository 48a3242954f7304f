namespace ALSAREL.Site.WIS_WPC
{
    public partial class Wissecondpg
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager ResourceManager1;
        protected global::Ext.Net.Hidden _pgid;
        protected global::Ext.Net.Hidden pplanid;
        protected global::Ext.Net.Hidden pgcode;
        protected global::Ext.Net.Hidden bgusername;
        protected global::Ext.Net.Hidden pgdevicename;
        protected global::Ext.Net.Hidden pgtype;
        protected global::Ext.Net.Hidden _pplan_code;
        protected global::Ext.Net.Hidden _jh_material_id;
        protected global::Ext.Net.Hidden _jh_material_name;
        protected global::Ext.Net.Hidden _bomver_id;
        protected global::Ext.Net.Hidden _version;
        protected global::Ext.Net.Hidden _pg_material_id;
        protected global::Ext.Net.Hidden _pg_material_name;
        protected global::Ext.Net.Hidden pplannum1;
        protected global::Ext.Net.Hidden _pgnum;
        protected global::Ext.Net.Hidden _opgnum;
        protected global::Ext.Net.GridPanel pgdinfo;
        protected global::Ext.Net.Button Button4;
        protected global::Ext.Net.Store Store2;
        protected global::Ext.Net.GridView GridView2;
        protected global::Ext.Net.GridPanel gpTaskSubmit;
        protected global::Ext.Net.Toolbar Toolbar4;
        protected global::Ext.Net.DateField dfStart;
        protected global::Ext.Net.DateField dfEnd;
        protected global::Ext.Net.Store ypg;
        protected global::Ext.Net.GridView GridView4;
    }
}
