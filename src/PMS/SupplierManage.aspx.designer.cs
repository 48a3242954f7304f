namespace ALSAREL.Site.PMS
{
    public partial class SupplierManage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hidJson;
        protected global::Ext.Net.Hidden hidSpecDscr;
        protected global::Ext.Net.Hidden hidTextureDscr;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpSupplier;
        protected global::Ext.Net.Store sreSupplier;
        protected global::Ext.Net.GridView GridView4;
        protected global::Ext.Net.Store sreSupplierPrdct;
        protected global::Ext.Net.Window WinSupplierAdd;
        protected global::Ext.Net.Hidden Hid;
        protected global::Ext.Net.Toolbar Toolbar3;
        protected global::Ext.Net.Button btnAddSave;
        protected global::Ext.Net.Button btnAddCancle;
        protected global::Ext.Net.Panel pnlSupplier;
        protected global::Ext.Net.FormPanel pPanel;
        protected global::Ext.Net.TextField txtSupplierId;
        protected global::Ext.Net.TextField txtSupplierName;
        protected global::Ext.Net.TextField txtShortName;
        protected global::Ext.Net.TextField txtSupplierEn;
        protected global::Ext.Net.TextField txtAddress;
        protected global::Ext.Net.TextField txtTelphone;
        protected global::Ext.Net.TextField txtFax;
        protected global::Ext.Net.TextField txtMail;
        protected global::Ext.Net.TextField txtSupplierContractor;
        protected global::Ext.Net.TextField txtCountry;
        protected global::Ext.Net.TextField txtResponsiblePerson;
        protected global::Ext.Net.Panel pnlSupplierPrdctSort;
        protected global::Ext.Net.GridPanel gpnlSupplierPrdctSort;
        protected global::Ext.Net.Store strSupplierPrdctSort;
        protected global::Ext.Net.GridView GridView2;
        protected global::Ext.Net.Panel pSupplierInfo;
        protected global::Ext.Net.GridPanel gpSupplierPrdct;
        protected global::Ext.Net.Toolbar Toolbar2;
        protected global::Ext.Net.FormPanel fpnlAddTask;
        protected global::Ext.Net.Button btnDeletePrdct;
        protected global::Ext.Net.Button btnPrdctPartRefresh;
        protected global::Ext.Net.FormPanel FormPanel1;
        protected global::ALSAREL.Site.UserControls.wucChooseMaterial WucChooseMaterial1;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.Window WinSupplierPrdctAdd;
        protected global::Ext.Net.Hidden HidNum;
        protected global::Ext.Net.FormPanel SupplierPrdctAddForm;
        protected global::Ext.Net.Toolbar Toolbar4;
        protected global::Ext.Net.Button btnSupplierPrdctAdd;
        protected global::Ext.Net.Panel Panel3;
        protected global::Ext.Net.TextField TextField1;
        protected global::Ext.Net.NumberField txtMinBuy;
        protected global::Ext.Net.NumberField txtPrice;
        protected global::Ext.Net.TextField txtCurrency;
    }
}
