namespace ALSAREL.Site.PMS
{
    public partial class PrcureOrderManageStandardDetail
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Toolbar Toolbar3;
        protected global::Ext.Net.Button btnAddSave;
        protected global::Ext.Net.Button btnSubmit;
        protected global::Ext.Net.Panel pContractInfo;
        protected global::Ext.Net.FormPanel pPanel;
        protected global::Ext.Net.TextField txtOrderId;
        protected global::Ext.Net.DateField TxtDate;
        protected global::Ext.Net.SelectBox sbxSupplier;
        protected global::Ext.Net.TextField txtArrivalContractor;
        protected global::Ext.Net.TextField txtArrivalAddress;
        protected global::Ext.Net.TextField txtArrivalTelphone;
        protected global::Ext.Net.TextField txtContractCode;
        protected global::Ext.Net.NumberField txtContractPrice;
        protected global::Ext.Net.TextField txtInvoiceCode;
        protected global::Ext.Net.NumberField txtDiscount;
        protected global::Ext.Net.ComboBox cbxCurrency;
        protected global::Ext.Net.ComboBox cbxSource;
        protected global::Ext.Net.TextArea txtRemark;
        protected global::Ext.Net.Panel Panel2;
        protected global::Ext.Net.GridPanel gpOrder;
        protected global::Ext.Net.GridView GridView4;
        protected global::Ext.Net.Window winFileUpload;
        protected global::Ext.Net.GridPanel UploadGrid;
        protected global::Ext.Net.MultiUpload MultiUpload1;
        protected global::Ext.Net.TextField txtFilePath;
    }
}
