namespace ALSAREL.Site.EAMS.Fault
{
    public partial class FaultHazardClassEditPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager rscmagFaultHazardClassEdit;
        protected global::Ext.Net.Panel pnlFaultHazardClassEdit;
        protected global::Ext.Net.Button btnHazardClassEditSave;
        protected global::Ext.Net.Button btnHazardClassEditCancle;
        protected global::Ext.Net.TextField SORT_ID;
        protected global::Ext.Net.TextField SORT_NAME;
        protected global::Ext.Net.TextArea SORT_DSCR;
    }
}
