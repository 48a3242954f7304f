namespace ALSAREL.Site.EAMS.Fault
{
    public partial class FaultHazardClassAddPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager rscmagFaultHazardClassAdd;
        protected global::Ext.Net.Panel pnlFaultHazardClassAdd;
        protected global::Ext.Net.Button btnHazardClassAddSave;
        protected global::Ext.Net.Button btnHazardClassAddCancle;
        protected global::Ext.Net.TextField PARNET_NAME;
        protected global::Ext.Net.TextField SORT_ID;
        protected global::Ext.Net.TextField SORT_NAME;
        protected global::Ext.Net.TextArea SORT_DSCR;
    }
}
