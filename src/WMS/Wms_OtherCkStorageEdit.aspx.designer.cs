namespace ALSAREL.Site.WMS
{
    public partial class Wms_OtherCkStorageEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden levelid;
        protected global::Ext.Net.Hidden IsEdit;
        protected global::Ext.Net.Hidden hdMATERIAL_DSCR;
        protected global::Ext.Net.Hidden hdTEXTURE_DSCR;
        protected global::Ext.Net.Hidden hdSPEC_DSCR;
        protected global::Ext.Net.Hidden hdMATERIAL_RESOURCE_DSCR;
        protected global::Ext.Net.Hidden hdMATERIAL_TYPE_DSCR;
        protected global::Ext.Net.Hidden hdUNIT;
        protected global::Ext.Net.Hidden personid;
        protected global::Ext.Net.Hidden creatuserid;
        protected global::Ext.Net.TextField txtckcode;
        protected global::Ext.Net.TextField cbxuser;
        protected global::Ext.Net.DateField ckdate;
        protected global::Ext.Net.TextField cg_user;
        protected global::Ext.Net.TextField ckremark1;
        protected global::Ext.Net.FormPanel fpnlBasicInfo;
        protected global::Ext.Net.TextField txtmaterial;
        protected global::Ext.Net.TextField txtMATERIAL_NAME;
        protected global::Ext.Net.TextField cknum;
        protected global::Ext.Net.GridPanel gpnl;
        protected global::Ext.Net.Store dedetailStore;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.Button BtnSave;
        protected global::Ext.Net.Button BtnCanel;
    }
}
