namespace ALSAREL.Site.MMS
{
    public partial class TechnologyDesignDetail
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden CurrentMaterialID;
        protected global::Ext.Net.Hidden CurrentMaterialID_PID;
        protected global::Ext.Net.Hidden ParentMaterialID;
        protected global::Ext.Net.Hidden RootMaterialID;
        protected global::Ext.Net.Hidden hdOrderId;
        protected global::Ext.Net.Hidden FindType;
        protected global::Ext.Net.Hidden HistoryParentID;
        protected global::Ext.Net.Hidden hdProcessGUID;
        protected global::Ext.Net.Hidden hdActivityGUID;
        protected global::Ext.Net.TextField tfdBatchNo;
        protected global::Ext.Net.TextField tfdOrderId;
        protected global::Ext.Net.TextField tfdOrderName;
        protected global::Ext.Net.DateField dfdDeliveryDate;
        protected global::Ext.Net.TextField tfdCustomer;
        protected global::Ext.Net.TabPanel tab;
        protected global::Ext.Net.GridPanel gpnlProduct;
        protected global::Ext.Net.Store sreProduct;
        protected global::Ext.Net.Panel panelFile;
        protected global::ALSAREL.Site.UserControls.wucAttachmentUploaderExtend wucAttachmentUploaderExtend;
        protected global::Ext.Net.GridPanel gpnlSelect;
        protected global::Ext.Net.Store gpnlSelectStore;
        protected global::Ext.Net.GridView GridView;
        protected global::Ext.Net.Button NewbtnCannotOp;
        protected global::Ext.Net.Button NewbtnCanOp;
        protected global::Ext.Net.Button NewbtnHandrefreshSelect;
        protected global::Ext.Net.Button btnView;
        protected global::Ext.Net.Button NewbtnReplaceMaterial;
        protected global::Ext.Net.Button NewbtnCopy;
        protected global::Ext.Net.Button NewbtnAddMaterial;
        protected global::Ext.Net.Button NewbtnDeleteMaterial;
        protected global::Ext.Net.GridPanel gpnlProcess;
        protected global::Ext.Net.Store gpnlProcessStore;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.Button btnSubmitDesign2;
        protected global::Ext.Net.Button btnSubmitDesign;
        protected global::Ext.Net.Panel pnlBill;
        protected global::Ext.Net.TreePanel tpnl;
        protected global::Ext.Net.TreeView TreeView;
        protected global::Ext.Net.Button btnHandrefreshTree;
        protected global::Ext.Net.Button btnAddMaterial;
        protected global::Ext.Net.Button btnDeleteMaterial;
        protected global::Ext.Net.Button btnFindMaterial;
        protected global::Ext.Net.Button btnSetSection;
        protected global::Ext.Net.Window FindWin;
        protected global::Ext.Net.TextField wucMaterialBill;
        protected global::Ext.Net.Button btnFindSave;
        protected global::Ext.Net.Window SectionWin;
        protected global::Ext.Net.GridPanel gpnlSection;
        protected global::Ext.Net.Button btnAddProcess;
        protected global::Ext.Net.Button btnDeleteProcess;
        protected global::Ext.Net.Store StoreSection;
        protected global::Ext.Net.GridView GridView2;
        protected global::Ext.Net.Window SectionAddWin;
        protected global::Ext.Net.ComboBox SectionSelect;
        protected global::Ext.Net.Button btnAddSection;
    }
}
