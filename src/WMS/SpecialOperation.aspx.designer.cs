namespace ALSAREL.Site.WMS
{
    public partial class SpecialOperation
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager ResourceManager1;
        protected global::Ext.Net.Hidden hidPID;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpnlSpecialOutofstorage;
        protected global::Ext.Net.Store sreSpecialOutofstorage;
        protected global::Ext.Net.DateField dfStart;
        protected global::Ext.Net.DateField dfEnd;
        protected global::Ext.Net.RowSelectionModel RowSelectionModel2;
        protected global::Ext.Net.FilterHeader PagingToolBar1;
        protected global::Ext.Net.Window WinDetail;
        protected global::Ext.Net.FormPanel fplDetail;
        protected global::Ext.Net.TextField txtEquip;
        protected global::Ext.Net.TextField txtStock;
        protected global::Ext.Net.ComboBox cboReason;
        protected global::Ext.Net.ComboBox cbxType;
        protected global::Ext.Net.TextField txtOrder;
        protected global::Ext.Net.NumberField txtNum;
        protected global::Ext.Net.TextArea txtRemark;
        protected global::Ext.Net.Button btnSave;
        protected global::Ext.Net.Button btnCancel;
    }
}
