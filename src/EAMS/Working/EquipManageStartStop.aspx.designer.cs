namespace ALSAREL.Site.EAMS.Working
{
    public partial class EquipManageStartStop
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnEquipId;
        protected global::Ext.Net.Hidden hdnEquipName;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.GridPanel gpnlEquip;
        protected global::Ext.Net.Store sreEquip;
        protected global::Ext.Net.Panel plEquipDetail;
        protected global::Ext.Net.GridPanel gpnlEquipDetail;
        protected global::Ext.Net.Store sreEquipDetail;
        protected global::Ext.Net.Button btnAdd;
        protected global::Ext.Net.Button btnEdit;
        protected global::Ext.Net.Button btnDelete;
        protected global::Ext.Net.Window WinEquip;
        protected global::Ext.Net.FormPanel fpnlEquip;
        protected global::Ext.Net.Toolbar Toolbar1;
        protected global::Ext.Net.Button Button4;
        protected global::Ext.Net.TextField txtEquipId;
        protected global::Ext.Net.TextField txtEquipName;
        protected global::Ext.Net.Window WinAdd;
        protected global::Ext.Net.Hidden HidNum;
        protected global::Ext.Net.FormPanel fpnlEquipStartStopDetail;
        protected global::Ext.Net.Toolbar Toolbar4;
        protected global::Ext.Net.Button btnEquipStartStopDetailAdd;
        protected global::Ext.Net.DisplayField txtEqId;
        protected global::Ext.Net.DisplayField txtEqName;
        protected global::Ext.Net.SelectBox sbxType;
        protected global::Ext.Net.DateField dfPlanDate;
        protected global::Ext.Net.DateField dfActualDate;
        protected global::Ext.Net.TextArea txtReason;
        protected global::Ext.Net.TextArea txtRemark;
        protected global::Ext.Net.TextField txtPid;
    }
}
