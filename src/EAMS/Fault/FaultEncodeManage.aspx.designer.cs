namespace ALSAREL.Site.EAMS.Fault
{
    public partial class FaultEncodeManagement
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager rscmagFaultEncode;
        protected global::Ext.Net.Viewport viewFaultEncode;
        protected global::Ext.Net.TreePanel tpnlDeviceType;
        protected global::Ext.Net.Panel Panel1;
        protected global::Ext.Net.Panel pnlNorth;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gplFaultEncod;
        protected global::Ext.Net.Store storeFaultEncode;
    }
}
