namespace ALSAREL.Site.PTM
{
    public partial class AfterSalesManage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager ResourceManager1;
        protected global::Ext.Net.Hidden hidTask_ID;
        protected global::Ext.Net.Hidden hidType;
        protected global::Ext.Net.Hidden hidObjectID;
        protected global::Ext.Net.Hidden hdnPackageName;
        protected global::Ext.Net.Hidden hidSaveType;
        protected global::Ext.Net.Hidden hdProcessGUID;
        protected global::Ext.Net.Hidden hdActivityGUID;
        protected global::Ext.Net.Viewport Viewport1;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.Panel Panel1;
        protected global::Ext.Net.GridPanel MainAfterSaled;
        protected global::Ext.Net.Store AfterSaledStore;
        protected global::Ext.Net.TabPanel TabPanel1;
        protected global::Ext.Net.Panel Panel2;
        protected global::Ext.Net.Button btnSave;
        protected global::Ext.Net.Button btnClear;
        protected global::Ext.Net.TextField txtTaskId;
        protected global::Ext.Net.TextField txtCUSTOMER;
        protected global::Ext.Net.ComboBox cbxBATCH_CODE;
        protected global::Ext.Net.Store StoreBATCH_CODE;
        protected global::Ext.Net.TextField txtCONTACTOR;
        protected global::Ext.Net.TextField txtTelPhone;
        protected global::Ext.Net.TextField txtHANDLE_PERSON;
        protected global::Ext.Net.ComboBox cbxGuaranteeFlag;
        protected global::Ext.Net.NumberField txtTaskValue;
        protected global::Ext.Net.ComboBox cbxHandleMethod;
        protected global::Ext.Net.ComboBox cbxSatisfactionType;
        protected global::Ext.Net.DateField DateHandleDate;
        protected global::Ext.Net.Panel Panel6;
        protected global::Ext.Net.TextField txtProblemDscr;
        protected global::Ext.Net.TextField txtReason;
        protected global::Ext.Net.TextField txtHandleResult;
        protected global::Ext.Net.TextArea txtCustomerEvaluation;
        protected global::Ext.Net.TextField txtCreateUser;
        protected global::Ext.Net.TextField txtCreateDate;
        protected global::Ext.Net.Panel Panel3;
        protected global::Ext.Net.GridPanel SaleAfterCost;
        protected global::Ext.Net.Store StoreSaleCost;
        protected global::Ext.Net.ComboBox item_id;
        protected global::Ext.Net.Store storeUserInfo;
        protected global::Ext.Net.Model Model3;
        protected global::Ext.Net.NumberField cost_num;
        protected global::Ext.Net.TextField cost_person;
        protected global::Ext.Net.DateField start_date;
        protected global::Ext.Net.DateField end_date;
        protected global::Ext.Net.GridView GridView3;
        protected global::Ext.Net.Panel CostPanel;
        protected global::Ext.Net.Button btnSaveCost;
        protected global::Ext.Net.Button btnCanel;
        protected global::Ext.Net.Hidden COST_ID;
        protected global::Ext.Net.Hidden hidCreateUser;
        protected global::Ext.Net.Hidden hidCreateDate;
        protected global::Ext.Net.Panel Panel4;
        protected global::Ext.Net.GridPanel gpAfterSaleMaterial;
        protected global::Ext.Net.Button Button1;
        protected global::Ext.Net.Store storeMaterial;
        protected global::Ext.Net.Panel Panel5;
        protected global::ALSAREL.Site.UserControls.wucAttachmentUploaderExtend wucAttachmentUploaderExtend;
    }
}
