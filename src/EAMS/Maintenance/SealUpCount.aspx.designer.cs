namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class SealUpCount
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnDepartment;
        protected global::Ext.Net.DateField dfStart;
        protected global::Ext.Net.DateField dfEnd;
        protected global::Ext.Net.TreePanel tpnlInstitution;
        protected global::Ext.Net.GridPanel gpnl;
        protected global::Ext.Net.Store Store;
    }
}
