namespace ALSAREL.Site.MKM.FinanceManage
{
    public partial class ContractEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnPIDPram;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.FormPanel fpnlContract;
        protected global::Ext.Net.Hidden hidPID;
        protected global::Ext.Net.Hidden hidContractType;
        protected global::Ext.Net.TextField tfdContractID;
        protected global::Ext.Net.TextField tfdProjectName;
        protected global::Ext.Net.DateField dfdContractDate;
        protected global::Ext.Net.TextField tfdCustomerName;
        protected global::Ext.Net.NumberField nfdContractPrice;
        protected global::Ext.Net.ComboBox cbxUnit;
        protected global::Ext.Net.TextField tfdOwnerName;
        protected global::Ext.Net.TextField tfdShelfCode;
        protected global::Ext.Net.TextField tfdOrderID;
        protected global::Ext.Net.TextArea txaPaymentDscr;
        protected global::Ext.Net.TextArea txaRemark;
        protected global::ALSAREL.Site.UserControls.wucAttachmentUploaderExtend wucAttachmentUploaderExtend;
        protected global::Ext.Net.Window winOrderSelect;
        protected global::Ext.Net.GridPanel gpnlOrder;
        protected global::Ext.Net.GridView GridView3;
    }
}
