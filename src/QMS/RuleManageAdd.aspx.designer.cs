namespace ALSAREL.Site.QMS
{
    public partial class RuleManageAdd
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hdnProcessId;
        protected global::Ext.Net.Hidden hdnProcessName;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpnlAnalysis;
        protected global::Ext.Net.Store srcAnalysis;
    }
}
