namespace ALSAREL.Site.WIS
{
    public partial class Wisprocesspg
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden CurrentMaterialID;
        protected global::Ext.Net.Hidden BomMaterialIds;
        protected global::Ext.Net.Hidden bomverid;
        protected global::Ext.Net.Hidden _hlevel2;
        protected global::Ext.Net.Hidden probillid;
        protected global::Ext.Net.Hidden pplannum1;
        protected global::Ext.Net.Hidden highlevel_num2;
        protected global::Ext.Net.Hidden _pplan_code;
        protected global::Ext.Net.Hidden _jh_material_id;
        protected global::Ext.Net.Hidden _jh_material_name;
        protected global::Ext.Net.Hidden _bomver_id;
        protected global::Ext.Net.Hidden _version;
        protected global::Ext.Net.Hidden _pg_material_id;
        protected global::Ext.Net.Hidden _pg_material_name;
        protected global::Ext.Net.GridPanel OrderPlanToTrans;
        protected global::Ext.Net.Store OrderPlan1;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.TreePanel tpnl;
        protected global::Ext.Net.TreeView TreeView;
        protected global::Ext.Net.Panel pnl;
        protected global::Ext.Net.GridPanel gpnl;
        protected global::Ext.Net.Store Store;
        protected global::Ext.Net.ComboBox ComboBox2;
        protected global::Ext.Net.Store verinfo;
        protected global::Ext.Net.Model Model2;
        protected global::Ext.Net.GridView GridView;
        protected global::Ext.Net.GridPanel producePlan;
        protected global::Ext.Net.Button Button1;
        protected global::Ext.Net.Button Button4;
        protected global::Ext.Net.NumberField nowpg;
        protected global::Ext.Net.Button Button2;
        protected global::Ext.Net.Button btnsave;
        protected global::Ext.Net.Store Store3;
        protected global::Ext.Net.ComboBox ComboBox3;
        protected global::Ext.Net.Store deptinfo;
        protected global::Ext.Net.Model Model4;
        protected global::Ext.Net.GridView GridView2;
    }
}
