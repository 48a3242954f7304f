namespace ALSAREL.Site.MMS
{
    public partial class BillConfirm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.Hidden hidMenuID;

        protected global::Ext.Net.Button Button3;

        protected global::Ext.Net.Button btnSubmit;

        protected global::Ext.Net.GridPanel gpnlUnHandledOrder;

        protected global::Ext.Net.Store sreUnHandledOrder;

        protected global::Ext.Net.Grouping Grouping1;

        protected global::Ext.Net.Button Button1;

        protected global::Ext.Net.Button btnCancel;

        protected global::Ext.Net.GridPanel gpnlHandledOrder;

        protected global::Ext.Net.Store sreHandledOrder;

        protected global::Ext.Net.Grouping Grouping2;
    }
}
