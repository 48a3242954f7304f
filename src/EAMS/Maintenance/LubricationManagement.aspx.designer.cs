namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class LubricationManagement
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager rscmagLubricate;
        protected global::Ext.Net.Viewport viewLubricate;
        protected global::Ext.Net.Panel pnlNorth;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gplLubricate;
        protected global::Ext.Net.Store storeLubricate;
    }
}
