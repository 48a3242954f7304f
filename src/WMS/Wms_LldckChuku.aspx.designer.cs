namespace ALSAREL.Site.WMS
{
    public partial class Wms_LldckChuku
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hidJson;
        protected global::Ext.Net.Hidden hidOrderAddPageID;
        protected global::Ext.Net.Hidden bomver_id;
        protected global::Ext.Net.Hidden jhPplanCode;
        protected global::Ext.Net.TextField txtpg_code;
        protected global::Ext.Net.TextField txtll_userid;
        protected global::Ext.Net.DateField txtll_date;
        protected global::Ext.Net.TextField txtll_code;
        protected global::Ext.Net.TextField txtckcode;
        protected global::Ext.Net.GridPanel gpnlTaskDetail;
        protected global::Ext.Net.Store StoreTaskDetail;
        protected global::Ext.Net.GridPanel GridPanel1;
        protected global::Ext.Net.Store Store1;
        protected global::Ext.Net.Column sqnum;
        protected global::Ext.Net.Column invertnum;
        protected global::Ext.Net.NumberColumn out_num;
        protected global::Ext.Net.Toolbar Toolbar1;
        protected global::Ext.Net.TextField txtKgy;
        protected global::Ext.Net.TextField txtCkdate;
        protected global::Ext.Net.TextField txtLlr;
        protected global::Ext.Net.Panel btn_1;
        protected global::Ext.Net.Button btnprint;
        protected global::Ext.Net.Button btnsave1;
    }
}
