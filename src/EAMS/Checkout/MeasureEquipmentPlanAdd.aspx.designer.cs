namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class MeasureEquipmentPlanAdd
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hdnPlanId;
        protected global::Ext.Net.TreePanel tpnlDept;
        protected global::Ext.Net.Panel Panel1;
        protected global::Ext.Net.GridPanel gpnlPlan;
        protected global::Ext.Net.Button btnSave;
        protected global::Ext.Net.Store srePlanDetail;
    }
}
