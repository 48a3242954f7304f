namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class InspectRemind
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hdnPlanId;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnJsonDetail;
        protected global::Ext.Net.Hidden hdnYear;
        protected global::Ext.Net.Hidden hdnToExcel;
        protected global::Ext.Net.Hidden FormatType;
        protected global::Ext.Net.GridPanel gpnlPlanSpecial;
        protected global::Ext.Net.Button btnRefreshPlan;
        protected global::Ext.Net.Button Button1;
        protected global::Ext.Net.Store srePlanSpecial;
        protected global::Ext.Net.Grouping Grouping1;
        protected global::Ext.Net.GridPanel gpnlPlanMeasure;
        protected global::Ext.Net.Button Button2;
        protected global::Ext.Net.Button Button3;
        protected global::Ext.Net.Store srePlanMeasure;
        protected global::Ext.Net.Grouping Grouping3;
        protected global::Ext.Net.GridPanel gpnlPlanInstrument;
        protected global::Ext.Net.Button Button4;
        protected global::Ext.Net.Button Button5;
        protected global::Ext.Net.Store srePlanInstrument;
        protected global::Ext.Net.Grouping Grouping2;
    }
}
