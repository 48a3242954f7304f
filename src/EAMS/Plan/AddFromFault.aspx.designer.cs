namespace ALSAREL.Site.EAMS.Plan
{
    public partial class AddFromFault
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.Hidden hdnPlanId;

        protected global::Ext.Net.Hidden hdnPlanType;

        protected global::Ext.Net.GridPanel gpnlFault;

        protected global::Ext.Net.Button btnSave;

        protected global::Ext.Net.Store sreFault;

        protected global::Ext.Net.RowExpander RowExpander1;
    }
}
