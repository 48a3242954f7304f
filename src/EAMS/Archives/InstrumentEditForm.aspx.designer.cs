namespace ALSAREL.Site.EAMS.Archives
{
    public partial class InstrumentEditForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnParaJson;
        protected global::Ext.Net.FormPanel fpnlBasicInfo;
        protected global::Ext.Net.Hidden hdnPID;
        protected global::Ext.Net.Hidden hdnDepartment;
        protected global::Ext.Net.Hidden hdnClassification;
        protected global::Ext.Net.DropDownField ddfDepartment;
        protected global::Ext.Net.TreePanel tpnlDepartment;
        protected global::Ext.Net.DropDownField ddlClassification;
        protected global::Ext.Net.TreePanel tpnlSort;
        protected global::Ext.Net.DateField DateField1;
        protected global::Ext.Net.DateField DateField2;
        protected global::Ext.Net.DateField DateField3;
        protected global::Ext.Net.DateField DateField4;
        protected global::Ext.Net.SelectBox SelectBox1;
        protected global::Ext.Net.Store sreInspectType;
        protected global::Ext.Net.Model Model3;
        protected global::Ext.Net.SelectBox sbxInspectDept;
        protected global::Ext.Net.Store sreInspectDept;
        protected global::Ext.Net.Model mdlInspectDept;
        protected global::Ext.Net.Button btnSave;
        protected global::Ext.Net.FormPanel fpnlInstrumentPara;
        protected global::Ext.Net.Button btnSaveParaInfo;
    }
}
