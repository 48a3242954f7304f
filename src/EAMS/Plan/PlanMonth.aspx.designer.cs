namespace ALSAREL.Site.EAMS.Plan
{
    public partial class PlanMonth
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.Hidden hdnPlanId;

        protected global::Ext.Net.Hidden hdnJson;

        protected global::Ext.Net.Hidden hdnJsonDetail;

        protected global::Ext.Net.Hidden hdnYear;

        protected global::Ext.Net.TreePanel tpnlYear;

        protected global::Ext.Net.TreePanel tpnlInstitution;

        protected global::Ext.Net.Panel tplCenter;

        protected global::Ext.Net.GridPanel gpnlPlan;

        protected global::Ext.Net.Button btnAddPlan;

        protected global::Ext.Net.Button btnEditPlan;

        protected global::Ext.Net.Button btnDeletePlan;

        protected global::Ext.Net.Button btnRefreshPlan;

        protected global::Ext.Net.Store srePlan;

        protected global::Ext.Net.GridPanel gpnlPlanDetail;

        protected global::Ext.Net.Button btnRefreshPlanDetail;

        protected global::Ext.Net.Button btnAddPlanDetail;

        protected global::Ext.Net.Button btnEditPlanDetail;

        protected global::Ext.Net.Button btnDeletePlanDetail;

        protected global::Ext.Net.Button Button3;

        protected global::Ext.Net.Button Button4;

        protected global::Ext.Net.Button Button5;

        protected global::Ext.Net.Store srePlanDetail;

        protected global::Ext.Net.Window winPlan;

        protected global::Ext.Net.FormPanel fplPlan;

        protected global::Ext.Net.Hidden hdnPid;

        protected global::Ext.Net.Hidden hdnDeptId;

        protected global::Ext.Net.DropDownField ddfDept;

        protected global::Ext.Net.TreePanel tpnlDept;

        protected global::Ext.Net.DateField dfYear;

        protected global::Ext.Net.Button btnSave;

        protected global::Ext.Net.Button btnClose;

        protected global::Ext.Net.Window winPlanDetail;

        protected global::Ext.Net.FormPanel fplPlanDetail;

        protected global::Ext.Net.Hidden hdnPlanDetailId;

        protected global::ALSAREL.Site.UserControls.Device.wucChooseDevice wucChooseDevice;

        protected global::Ext.Net.ComboBox cbxPlanDetailType;

        protected global::Ext.Net.Store srePlanDetailType;

        protected global::Ext.Net.DateField dfPlanDate;

        protected global::Ext.Net.Button Button1;

        protected global::Ext.Net.Button Button2;
    }
}
