namespace ALSAREL.Site.WIS
{
    public partial class WisEditBombill
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnParaJson;
        protected global::Ext.Net.Hidden bomverid;
        protected global::Ext.Net.Hidden levelid;
        protected global::Ext.Net.FormPanel fpnlBasicInfo;
        protected global::Ext.Net.Hidden hdnPID;
        protected global::Ext.Net.Hidden hdnDepartment;
        protected global::Ext.Net.Hidden hdnClassification;
        protected global::Ext.Net.ComboBox material_id;
        protected global::Ext.Net.TextField txtMaterialName;
        protected global::Ext.Net.TextField txtMaterialDscr;
        protected global::Ext.Net.TextField txtTextureDscr;
        protected global::Ext.Net.TextField txtSpecDscr;
        protected global::Ext.Net.TextField txtMaterialResource;
        protected global::Ext.Net.TextField txtUnit;
        protected global::Ext.Net.TextField txtSingleNum;
        protected global::Ext.Net.Button btnSave;
    }
}
