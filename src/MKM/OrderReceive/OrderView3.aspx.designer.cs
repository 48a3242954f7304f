namespace ALSAREL.Site.MKM.OrderReceive
{
    public partial class OrderView3
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::ALSAREL.Site.UserControls.wucAppendProperty wucAppendProperty;
        protected global::Ext.Net.FormPanel FormPanel1;
        protected global::Ext.Net.TextField tfdCustomer;
        protected global::Ext.Net.TextField tfdContactor;
        protected global::Ext.Net.TextField tfdTelephone;
        protected global::Ext.Net.TextField tfdOrderID;
        protected global::Ext.Net.TextField tfdProjectID;
        protected global::Ext.Net.TextField tfdProjectName;
        protected global::Ext.Net.ComboBox cbxDesignType;
        protected global::Ext.Net.ComboBox cbxPackingType;
        protected global::Ext.Net.ComboBox cbxTransportType;
        protected global::Ext.Net.TextField tfdContractID;
        protected global::Ext.Net.TextField tfdBatchCode;
        protected global::Ext.Net.DateField dfdPlanDeliveryDate;
        protected global::Ext.Net.TextArea txaRemark;
        protected global::Ext.Net.TextArea txaProductRemark;
        protected global::Ext.Net.NumberField nfdOrderAmount;
        protected global::Ext.Net.TextField tfdInvoiceID;
        protected global::ALSAREL.Site.UserControls.wucAttachmentUploaderExtend wucAttachmentUploaderExtend;
        protected global::Ext.Net.GridPanel gpnlOrderDetail;
        protected global::Ext.Net.GridView GridView2;
        protected global::Ext.Net.PagingToolbar PagingToolBar2;
        protected global::Ext.Net.GridPanel gpnlAccessory;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.PagingToolbar PagingToolBar1;
    }
}
