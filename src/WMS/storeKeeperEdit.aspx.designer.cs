namespace ALSAREL.Site.WMS
{
    public partial class storeKeeperEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager ResourceManager1;
        protected global::Ext.Net.Hidden personid;
        protected global::Ext.Net.Hidden hdWarehouseid;
        protected global::Ext.Net.Hidden hduserid;
        protected global::Ext.Net.FormPanel FormPanel1;
        protected global::Ext.Net.TextField Warehouse_code;
        protected global::Ext.Net.TextField Warehouse_name;
        protected global::Ext.Net.TextField create_user;
        protected global::Ext.Net.TextField note;
        protected global::Ext.Net.Button btnSave;
        protected global::Ext.Net.Button btnCamcel;
    }
}
