namespace ALSAREL.Site.MMS
{
    public partial class TaskPurchase
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.Viewport vpTaskSplit;

        protected global::Ext.Net.GridPanel gpnlOrder;

        protected global::Ext.Net.Store sreOrder;
    }
}
