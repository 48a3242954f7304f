namespace ALSAREL.Site.EAMS.Fault
{
    public partial class FaultHazardClassManage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager rscmagFaultHazardClass;
        protected global::Ext.Net.Viewport Viewport1;
        protected global::Ext.Net.Panel pnlNorth;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.TreePanel treePanel;
        protected global::Ext.Net.TreeColumn Column4;
        protected global::Ext.Net.Column Column2;
        protected global::Ext.Net.Column Column5;
    }
}
