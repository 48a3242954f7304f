namespace ALSAREL.Site.EAMS.Fault
{
    public partial class FaultEncodeEditPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager rscmagFaultEncodeEdit;
        protected global::Ext.Net.Panel pnlFaultEncodeEdit;
        protected global::Ext.Net.Button btnEncodeEditSave;
        protected global::Ext.Net.Button btnEncodeEditCancle;
        protected global::Ext.Net.TextField P_ID;
        protected global::Ext.Net.TextField FAULTY_NAME;
        protected global::Ext.Net.SelectBox FAULTY_LEVEL;
        protected global::Ext.Net.Store sreFaultLevel;
        protected global::Ext.Net.TextArea FAULTY_DSCR;
        protected global::Ext.Net.TextArea FAULTY_REASON;
        protected global::Ext.Net.TextArea FAULTY_HANDLE;
        protected global::Ext.Net.NumberField SEQ;
    }
}
