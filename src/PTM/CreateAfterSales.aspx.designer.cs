namespace ALSAREL.Site.PTM
{
    public partial class CreateAfterSales
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager ResourceManager1;
        protected global::Ext.Net.Hidden hidTask_ID;
        protected global::Ext.Net.ObjectHolder DataHolder;
        protected global::Ext.Net.Panel Panel1;
        protected global::Ext.Net.Panel Panel11;
        protected global::Ext.Net.ComboBox cbxMKM_ORDER;
        protected global::Ext.Net.Store loadMKM_ORDER;
        protected global::Ext.Net.ComboBox ComboBox1;
        protected global::Ext.Net.Store Store1;
        protected global::Ext.Net.ComboBox cbxCONTACTOR;
        protected global::Ext.Net.Store loadCONTACTOR;
        protected global::Ext.Net.TextField txtTelPhone;
        protected global::Ext.Net.ComboBox cbxBATCH_CODE;
        protected global::Ext.Net.Store StoreBATCH_CODE;
        protected global::Ext.Net.ComboBox cbxProductOrder;
        protected global::Ext.Net.Store LoadOrderBill;
        protected global::Ext.Net.TextField txtHANDLE_PERSON;
        protected global::Ext.Net.ComboBox cbxGuaranteeFlag;
        protected global::Ext.Net.ComboBox cbxHandleMethod;
        protected global::Ext.Net.ComboBox cbxSatisfactionType;
        protected global::Ext.Net.DateField DateHandleDate;
        protected global::Ext.Net.Panel Panel7;
        protected global::Ext.Net.TextArea txtProblemDscr;
        protected global::Ext.Net.TextArea txtReason;
        protected global::Ext.Net.TextArea txtHandleResult;
        protected global::Ext.Net.TextArea txtCustomerEvaluation;
        protected global::Ext.Net.Button btnSave;
        protected global::Ext.Net.Button btnCanel;
    }
}
