namespace ALSAREL.Site.WIS_report
{

    public partial class Wishgl
    {

        protected global::System.Web.UI.HtmlControls.HtmlForm form2;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden hidJson;

        protected global::Ext.Net.Hidden hidOrderAddPageID;

        protected global::Ext.Net.Hidden jhMaterialId;

        protected global::Ext.Net.Hidden jhPplanCode;

        protected global::Ext.Net.Hidden status;

        protected global::Ext.Net.TabPanel ygyj;

        protected global::Ext.Net.Panel Panel1;

        protected global::Ext.Net.Panel GridPanel1;

        protected global::Ext.Net.DateField dfEnd1;

        protected global::Ext.Net.DateField dfEnd2;

        protected global::Ext.Net.ComboBox cbxorganization;

        protected global::Ext.Net.Store deptinfo;

        protected global::Ext.Net.ComboBox cbxprocessinfo;

        protected global::Ext.Net.Store processinfo;

        protected global::Ext.Net.GridPanel gpTask;

        protected global::Ext.Net.GridView GridView1;

        protected global::Ext.Net.Panel Panel2;

        protected global::Ext.Net.Panel Panel3;

        protected global::Ext.Net.DateField dfEnd3;

        protected global::Ext.Net.DateField dfEnd4;

        protected global::Ext.Net.ComboBox cbxorganization2;

        protected global::Ext.Net.Store deptinfo1;

        protected global::Ext.Net.GridPanel gpTaskSubmit;

        protected global::Ext.Net.GridView GridView4;
    }
}
