namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class MeasureApplianceInspect
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hdnPlanId;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnJsonRecord;
        protected global::Ext.Net.Hidden hdnYear;
        protected global::Ext.Net.Hidden hdnToExcel;
        protected global::Ext.Net.Hidden FormatType;
        protected global::Ext.Net.GridPanel gpnlUnPlanMeasure;
        protected global::Ext.Net.Button btnRefreshPlan;
        protected global::Ext.Net.Button Button1;
        protected global::Ext.Net.Store sreUnPlanMeasure;
        protected global::Ext.Net.Grouping Grouping1;
        protected global::Ext.Net.FormPanel fplDetail;
        protected global::Ext.Net.Hidden hidObjectID;
        protected global::Ext.Net.SelectBox sbInspect;
        protected global::Ext.Net.Store sreInspectType;
        protected global::Ext.Net.Model Model2;
        protected global::Ext.Net.SelectBox sbxInspectDept;
        protected global::Ext.Net.Store sreInspectDept;
        protected global::Ext.Net.Model mdlInspectDept;
        protected global::Ext.Net.Panel pnlUploader;
        protected global::Ext.Net.Button btnSave;
        protected global::Ext.Net.GridPanel gpnlPlanMeasure;
        protected global::Ext.Net.Button btnPlanSpecialEquipmentEdit;
        protected global::Ext.Net.Button Button2;
        protected global::Ext.Net.Button Button3;
        protected global::Ext.Net.DateField dfdStart;
        protected global::Ext.Net.DateField dfdEnd;
        protected global::Ext.Net.Button Button5;
        protected global::Ext.Net.Store srePlanMeasure;
        protected global::Ext.Net.Grouping Grouping2;
        protected global::Ext.Net.FormPanel fpnlRecord;
        protected global::Ext.Net.Hidden hdnRecordId;
        protected global::Ext.Net.SelectBox sbInspect2;
        protected global::Ext.Net.Store sreInspectType1;
        protected global::Ext.Net.Model Model3;
        protected global::Ext.Net.SelectBox sbxInspectRecordDept;
        protected global::Ext.Net.Store Store1;
        protected global::Ext.Net.Model Model1;
        protected global::Ext.Net.Panel pnlRecord;
        protected global::Ext.Net.Button Button4;
    }
}
