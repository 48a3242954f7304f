namespace ALSAREL.Site.WIS
{
    public partial class ProcessControlEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.FormPanel fpnl;
        protected global::Ext.Net.Panel pnl1;
        protected global::Ext.Net.TextField tfdmaterialid;
        protected global::Ext.Net.TextField tfdbomverid;
        protected global::Ext.Net.TextField tfdProcesscode;
        protected global::Ext.Net.TextField tfdHour;
        protected global::Ext.Net.ComboBox cbxhourunit;
        protected global::Ext.Net.ComboBox cbxIscheck;
        protected global::Ext.Net.ComboBox cbxIsprepare;
        protected global::Ext.Net.ComboBox cbxProcesslist;
        protected global::Ext.Net.Button btnSave;
        protected global::Ext.Net.Button btnCancle;
    }
}
