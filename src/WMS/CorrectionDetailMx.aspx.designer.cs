namespace ALSAREL.Site.WMS
{
    public partial class CorrectionDetailMx
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden hdnPID;

        protected global::Ext.Net.Hidden hdnClassification;

        protected global::Ext.Net.Viewport vwpLayout;

        protected global::Ext.Net.TreePanel tpnlClassification;

        protected global::Ext.Net.Panel Panel1;

        protected global::Ext.Net.Panel GridPanel1;

        protected global::Ext.Net.ComboBox CombWarehouse;

        protected global::Ext.Net.Store Warehouse;

        protected global::Ext.Net.GridPanel gpnlCorrectionDetail;
    }
}
