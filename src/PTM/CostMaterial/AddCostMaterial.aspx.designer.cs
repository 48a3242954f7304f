namespace ALSAREL.Site.PTM.CostMaterial
{
    public partial class AddCostMaterial
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager ResourceManager1;

        protected global::Ext.Net.Hidden hidTask_ID;

        protected global::Ext.Net.Viewport Viewport1;

        protected global::Ext.Net.TextField txtMATERIAL_ID;

        protected global::Ext.Net.TextField txtMATERIAL_NAME;

        protected global::Ext.Net.TextField txtSPEC_DSCR;

        protected global::Ext.Net.TextField txtTEXTURE_DSCR;

        protected global::Ext.Net.NumberField txtMATERIAL_NUM;

        protected global::Ext.Net.NumberField txtMATERIAL_PRICE;

        protected global::Ext.Net.TextArea txtREMARK;

        protected global::Ext.Net.Button btnSave;

        protected global::Ext.Net.Button btnCancle;

        protected global::Ext.Net.GridPanel gpnl;

        protected global::Ext.Net.Toolbar Toolbar3;

        protected global::Ext.Net.Button btnAdd;

        protected global::Ext.Net.Store Store;

        protected global::Ext.Net.GridView GridView;

        protected global::Ext.Net.Panel Panel1;

        protected global::Ext.Net.GridPanel GridPanel1;

        protected global::Ext.Net.Store Store1;

        protected global::Ext.Net.GridView GridView1;
    }
}
