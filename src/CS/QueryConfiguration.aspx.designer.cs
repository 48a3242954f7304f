namespace ALSAREL.Site.CS
{
    public partial class QueryConfiguration
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden hdnJson;

        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;

        protected global::Ext.Net.GridPanel gpnlQueryList;

        protected global::Ext.Net.Store sreQueryList;

        protected global::Ext.Net.Model mdlQueryList;

        protected global::Ext.Net.FormPanel fplDetail;

        protected global::Ext.Net.Hidden hdnPID;

        protected global::Ext.Net.Button btnSave;
    }
}
