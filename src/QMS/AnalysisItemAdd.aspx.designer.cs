namespace ALSAREL.Site.QMS
{
    public partial class AnalysisItemAdd
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.FormPanel fpnlItem;
        protected global::Ext.Net.TextField tfdItemPId;
        protected global::Ext.Net.TextField tfdItemId;
        protected global::Ext.Net.TextField tfdItemName;
        protected global::Ext.Net.ComboBox cbxItemType;
        protected global::Ext.Net.TextField tfdItemUnit;
        protected global::Ext.Net.TextArea txtItemRemark;
        protected global::Ext.Net.Button btnSave;
    }
}
