namespace ALSAREL.Site.WIS
{
    public partial class ProcessControlEditAll
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Panel fpnl;
        protected global::Ext.Net.Button btnSave;
        protected global::Ext.Net.Button btnCancle;
        protected global::Ext.Net.GridPanel gpnl;
        protected global::Ext.Net.Store Store;
        protected global::Ext.Net.ComboBox cbxdeptname;
        protected global::Ext.Net.Store StoreDept;
        protected global::Ext.Net.GridView GridView;
    }
}
