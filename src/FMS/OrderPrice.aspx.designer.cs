namespace ALSAREL.Site.FMS
{
    public partial class OrderPrice
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden hdnSubPageID;

        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;

        protected global::Ext.Net.GridPanel gpnlCompleteEstimatePriceOrder;

        protected global::Ext.Net.DateField dfStart;

        protected global::Ext.Net.DateField dfEnd;

        protected global::Ext.Net.Store sreCompleteEstimatePriceOrder;

        protected global::Ext.Net.Model mdlCompleteEstimatePriceOrder;

        protected global::Ext.Net.Grouping Grouping2;

        protected global::Ext.Net.Button btnCalculate2;

        protected global::Ext.Net.GridPanel gpnlNeedEstimatePriceOrder;

        protected global::Ext.Net.Store sreNeedEstimatePriceOrder;

        protected global::Ext.Net.Model mdlNeedEstimatePriceOrder;

        protected global::Ext.Net.Grouping Grouping1;
    }
}
