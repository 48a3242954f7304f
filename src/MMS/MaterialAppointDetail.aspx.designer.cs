namespace ALSAREL.Site.MMS
{
    public partial class MaterialAppointDetail
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.Button btnRefresh;

        protected global::Ext.Net.Button btnSave;

        protected global::Ext.Net.Button btnSaveCancel;

        protected global::Ext.Net.Button btnSubmit;

        protected global::Ext.Net.Button btnReport;

        protected global::Ext.Net.GridPanel gpnlOrder;

        protected global::Ext.Net.Store sreOrder;

        protected global::Ext.Net.GridView GridView1;

        protected global::Ext.Net.Window AddWin;

        protected global::Ext.Net.ComboBox OrderID;

        protected global::Ext.Net.NumberField Seq;

        protected global::Ext.Net.Button btnAdd;
    }
}
