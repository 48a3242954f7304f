namespace ALSAREL.Site.MKM.OrderReceive
{
    public partial class OrderDesign
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.FormPanel fpnlOrder;
        protected global::Ext.Net.TextField tfdCustomer;
        protected global::Ext.Net.TextField tfdContactor;
        protected global::Ext.Net.TextField tfdTelephone;
        protected global::Ext.Net.TextField tfdOrderID;
        protected global::Ext.Net.TextField tfdProjectID;
        protected global::Ext.Net.TextField tfdProjectName;
        protected global::Ext.Net.ComboBox cbxDesignType;
        protected global::Ext.Net.ComboBox cbxPackingType;
        protected global::Ext.Net.ComboBox cbxTransportType;
        protected global::Ext.Net.DateField dfdPlanDeliveryDate;
        protected global::Ext.Net.TextField tfdContractID;
        protected global::Ext.Net.TextField tfdBatchCode;
        protected global::Ext.Net.TextArea txaRemark;
        protected global::Ext.Net.NumberField nfdOrderAmount;
        protected global::Ext.Net.TextField tfdInvoiceID;
        protected global::ALSAREL.Site.UserControls.wucAttachmentUploaderExtend wucAttachmentUploaderExtend;
        protected global::Ext.Net.GridPanel gpnlOrderDetail;
        protected global::Ext.Net.Button btnAddDetail;
        protected global::Ext.Net.Model modelOrderDetail;
        protected global::Ext.Net.GridView GridView2;
        protected global::Ext.Net.PagingToolbar PagingToolBar2;
        protected global::Ext.Net.GridPanel gpnlAccessory;
        protected global::Ext.Net.Button btnAddAccessory;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.PagingToolbar PagingToolBar1;
        protected global::Ext.Net.Window winCustomerSelect;
        protected global::Ext.Net.GridPanel gpnlCustomer;
        protected global::Ext.Net.GridView GridView3;
        protected global::Ext.Net.Window winMaterial;
        protected global::Ext.Net.GridPanel gpnlMaterial;
        protected global::Ext.Net.Button btnSelect;
        protected global::Ext.Net.GridView GridView4;
        protected global::Ext.Net.PagingToolbar PagingToolBar4;
        protected global::Ext.Net.Window winDetail;
        protected global::Ext.Net.FormPanel frmDetail;
        protected global::Ext.Net.Hidden hidPID;
        protected global::Ext.Net.TextField tfdMaterialID;
        protected global::Ext.Net.TextField tfdMaterialName;
        protected global::Ext.Net.TextField tfdMaterialDscr;
        protected global::Ext.Net.NumberField nfdMaterialNum;
        protected global::Ext.Net.TextField tfdDetailRemark;
        protected global::ALSAREL.Site.UserControls.wucAppendProperty wucAppendProperty;
        protected global::Ext.Net.Button btnSaveDetail;
        protected global::Ext.Net.Button btnCloseTree;
        protected global::Ext.Net.Window winDetailSelect;
        protected global::Ext.Net.GridPanel gpnlProduct;
        protected global::Ext.Net.GridView GridView5;
        protected global::Ext.Net.PagingToolbar PagingToolBar3;
    }
}
