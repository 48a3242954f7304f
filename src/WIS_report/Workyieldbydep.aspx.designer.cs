namespace ALSAREL.Site.WIS_report
{
    public partial class Workyieldbydep
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hidJson;
        protected global::Ext.Net.Hidden hidOrderAddPageID;
        protected global::Ext.Net.Hidden jhMaterialId;
        protected global::Ext.Net.Hidden jhPplanCode;
        protected global::Ext.Net.Hidden status;
        protected global::Ext.Net.TabPanel ygyj;
        protected global::Ext.Net.ComboBox cbxorganization;
        protected global::Ext.Net.DateField dfStart1;
        protected global::Ext.Net.DateField dfStart2;
        protected global::Ext.Net.GridPanel gpTask;
        protected global::Ext.Net.GridView GridView1;
    }
}
