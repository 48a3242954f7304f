namespace ALSAREL.Site.EAMS.Fault
{
    public partial class FaultManagement
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager rscmagFault;
        protected global::Ext.Net.Hidden hdnDeviceID;
        protected global::Ext.Net.Viewport viewFault;
        protected global::Ext.Net.TreePanel tpnlFaultClassification;
        protected global::Ext.Net.Panel Panel1;
        protected global::Ext.Net.Panel pnlNorth;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gplFault;
        protected global::Ext.Net.Store storeFaultRecord;
        protected global::Ext.Net.RowExpander RowExpander1;
    }
}
