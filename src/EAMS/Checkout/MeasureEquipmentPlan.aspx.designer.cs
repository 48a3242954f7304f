namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class MeasureEquipmentPlan
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hdnPlanId;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnJsonDetail;
        protected global::Ext.Net.Hidden hdnPlanDetailNewPageID;
        protected global::Ext.Net.Hidden hdnStatus;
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
        protected global::Ext.Net.Store srePlanDetail;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.Window winPlan;
        protected global::Ext.Net.FormPanel fplPlan;
        protected global::Ext.Net.Hidden hdnPid;
        protected global::Ext.Net.Hidden Hidden1;
        protected global::Ext.Net.DateField dfYear;
        protected global::Ext.Net.Button btnSave;
        protected global::Ext.Net.Button btnClose;
        protected global::Ext.Net.Window winPlanDetail;
        protected global::Ext.Net.FormPanel fplPlanDetail;
        protected global::Ext.Net.Hidden hdnPlanDetailId;
        protected global::ALSAREL.Site.UserControls.Device.wucChooseDevice wucChooseDevice;
        protected global::Ext.Net.DateField DateField2;
        protected global::Ext.Net.DateField DateField3;
        protected global::Ext.Net.SelectBox SelectBox1;
        protected global::Ext.Net.Store sreInspectType;
        protected global::Ext.Net.Model Model3;
        protected global::Ext.Net.SelectBox sbxInspectDept;
        protected global::Ext.Net.Store sreInspectDept;
        protected global::Ext.Net.Model mdlInspectDept;
        protected global::Ext.Net.Button Button1;
        protected global::Ext.Net.Button Button2;
    }
}
