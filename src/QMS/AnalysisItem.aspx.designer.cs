namespace ALSAREL.Site.QMS
{
    public partial class AnalysisItem
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpnlItem;
        protected global::Ext.Net.Store srcItem;
    }
}
