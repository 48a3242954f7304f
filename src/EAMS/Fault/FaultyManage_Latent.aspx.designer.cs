namespace ALSAREL.Site.EAMS.Fault
{
    public partial class FaultLatent
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager rscmagFaultLat;
        protected global::Ext.Net.Hidden hdnDeviceID;
        protected global::Ext.Net.Viewport viewFaultLatent;
        protected global::Ext.Net.TreePanel tpnlDeviceClassification;
        protected global::Ext.Net.Panel Panel1;
        protected global::Ext.Net.Panel pnlNorth;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gplFaultLatent;
        protected global::Ext.Net.Store storeDanger;
    }
}
