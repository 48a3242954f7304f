namespace ALSAREL.Site.BOM
{
    public partial class MaterialSortEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.FormPanel fpnl;
        protected global::Ext.Net.NumberField tfdSeqNO;
        protected global::Ext.Net.TextField tfdSortID;
        protected global::Ext.Net.TextField tfdSortNUM;
        protected global::Ext.Net.TextField tfdSortName;
        protected global::Ext.Net.TextField tfdSortDscr;
        protected global::Ext.Net.TextField tfdRemark;
        protected global::Ext.Net.ComboBox cbxMaterialSort;
        protected global::Ext.Net.TextField tfdSortCode;
        protected global::Ext.Net.Button btnSave;
        protected global::Ext.Net.Button btnCancle;
    }
}
