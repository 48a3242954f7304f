namespace ALSAREL.Site.MMS
{
    public partial class BillConfirmView
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.GridPanel gpnlOrder;

        protected global::Ext.Net.Store sreOrder;
    }
}
