namespace ALSAREL.Site.MMS
{
    public partial class BillConfirmDetail
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.Hidden hdOrderId;

        protected global::Ext.Net.Button btnRefresh;

        protected global::Ext.Net.Button btnSave;

        protected global::Ext.Net.Button btnReplace;

        protected global::Ext.Net.Button btnSubmit;

        protected global::Ext.Net.GridPanel gpnlOrder;

        protected global::Ext.Net.Store sreOrder;

        protected global::Ext.Net.GridView GridView1;

        protected global::Ext.Net.Window FindWin;

        protected global::ALSAREL.Site.UserControls.wucChooseMaterial wucMaterialBill;

        protected global::Ext.Net.Button btnFindSave;
    }
}
