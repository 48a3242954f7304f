namespace ALSAREL.Site.EAMS.Plan
{
    public partial class AddFromHistory
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.Hidden hdnPlanId;

        protected global::Ext.Net.Hidden hdnPlanType;

        protected global::Ext.Net.GridPanel gpnlPlan;

        protected global::Ext.Net.ComboBox cbxPlan;

        protected global::Ext.Net.Store srePlan;

        protected global::Ext.Net.Button btnSave;

        protected global::Ext.Net.Store srePlanDetail;
    }
}
