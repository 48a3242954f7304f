namespace ALSAREL.Site.BOM
{
    public partial class MaterialBillGradual
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden CurrentMaterialID;
        protected global::Ext.Net.FormPanel fpnl;
        protected global::Ext.Net.ComboBox cbxQuery;
        protected global::Ext.Net.TextField wucMaterial;
        protected global::Ext.Net.Button btnQuery;
        protected global::Ext.Net.Panel pnlSection;
        protected global::Ext.Net.Button btnSaveSection;
        protected global::Ext.Net.Button btnSaveDefault;
        protected global::Ext.Net.TreePanel tpnlSection;
        protected global::Ext.Net.TreePanel tpnl;
        protected global::Ext.Net.TreeView TreeView;
        protected global::Ext.Net.Panel pnl;
        protected global::Ext.Net.GridPanel gpnl;
        protected global::Ext.Net.Store Store;
        protected global::Ext.Net.GridView GridView;
        protected global::Ext.Net.GridPanel gpnlBill;
        protected global::Ext.Net.Button btnAdd;
        protected global::Ext.Net.Button btnEdit;
        protected global::Ext.Net.Button btnDelete;
        protected global::Ext.Net.Store StoreBill;
        protected global::Ext.Net.GridView GridViewBill;
        protected global::Ext.Net.Window BillEditWin;
        protected global::Ext.Net.FormPanel BillEditForm;
        protected global::Ext.Net.TextField tfdParentID;
        protected global::Ext.Net.TextField tfdPID;
        protected global::Ext.Net.TextField tfdHeirarchyType;
        protected global::Ext.Net.TextField wucMaterialBill;
        protected global::Ext.Net.NumberField tfdMaterialNum;
        protected global::Ext.Net.NumberField tfdAttachMentNum;
        protected global::Ext.Net.NumberField tfdSeqNO;
        protected global::Ext.Net.TextField tfdCreateUser;
        protected global::Ext.Net.TextField tfdCreateDate;
        protected global::Ext.Net.TextField tfdModifyUser;
        protected global::Ext.Net.TextField tfdModifyDate;
        protected global::Ext.Net.TextField tfdRemark;
        protected global::Ext.Net.TextField tfdFigureNumber;
        protected global::Ext.Net.Button btnSave;
    }
}
