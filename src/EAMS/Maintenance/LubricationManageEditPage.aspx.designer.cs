namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class LubricationManageEditPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager rscmagLubricateEdit;
        protected global::Ext.Net.Panel pnlLubricateAdd;
        protected global::Ext.Net.TextField txtOIL_ID;
        protected global::Ext.Net.TextField txtOIL_NAME;
        protected global::Ext.Net.ComboBox cbxOIL_TYPE;
        protected global::Ext.Net.TextField txtOIL_USEWAY;
        protected global::Ext.Net.TextField txtOIL_RANK;
        protected global::Ext.Net.TextField txtMANUFACTURER;
        protected global::Ext.Net.TextField txtSUPPLIER;
        protected global::Ext.Net.TextField txtMANUFACTURING_NO;
        protected global::Ext.Net.DateField datePRODUCTION_DATE;
        protected global::Ext.Net.TextField txtOIL_SPEC;
        protected global::Ext.Net.NumberField numOIL_PRICE;
        protected global::Ext.Net.TextField txtCREATE_USER;
        protected global::Ext.Net.TextField txtCREATE_DATE;
        protected global::Ext.Net.TextField txtSEQ;
        protected global::Ext.Net.TextArea txtDESC;
        protected global::Ext.Net.Button btnLubricateEditSave;
        protected global::Ext.Net.Button btnLubricateEditCancle;
    }
}
