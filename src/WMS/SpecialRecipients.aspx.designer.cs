namespace ALSAREL.Site.WMS
{
    public partial class SpecialRecipients
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager ResourceManager1;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Viewport Viewport1;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpnlRecipient;
        protected global::Ext.Net.DateField dfStart;
        protected global::Ext.Net.DateField dfEnd;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.PagingToolbar PagingToolBar1;
        protected global::Ext.Net.GroupingSummary Grouping1;
        protected global::Ext.Net.Window winRecipient;
        protected global::Ext.Net.FormPanel fpnlRecipient;
        protected global::ALSAREL.Site.UserControls.wucChooseMaterial txtEquip;
        protected global::Ext.Net.TextField txtEquipDscr;
        protected global::Ext.Net.TextField txtStock;
        protected global::Ext.Net.TextField txtPrice;
        protected global::Ext.Net.TextField txtNum;
        protected global::Ext.Net.TextField txtUser;
        protected global::Ext.Net.TextArea txtRemark;
        protected global::Ext.Net.Button btnSearch;
        protected global::Ext.Net.Button btnSave;
        protected global::Ext.Net.Button btnCancel;
    }
}
