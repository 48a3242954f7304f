namespace ALSAREL.Site.EAMS.Fault
{
    public partial class FaultLatentAddPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager rscmagFaultLatentAdd;
        protected global::Ext.Net.Hidden hdnSortID;
        protected global::Ext.Net.Panel Panel;
        protected global::Ext.Net.Button btnDangerSave;
        protected global::Ext.Net.Button Button2;
        protected global::ALSAREL.Site.UserControls.Device.wucChooseDevice wucChooseDevice;
        protected global::Ext.Net.DateField dateSTART_DATE;
        protected global::Ext.Net.DateField dateEND_DATE;
        protected global::Ext.Net.ComboBox cbxFAULTY_ID;
        protected global::Ext.Net.Store storeFaulty;
        protected global::Ext.Net.TextArea txtFAULTY_DSCR;
        protected global::Ext.Net.TextArea txtFAULTY_REASON;
        protected global::Ext.Net.TextArea txtFAULTY_HANDLE;
        protected global::Ext.Net.ComboBox cbxState;
        protected global::Ext.Net.TextField txtHANDLE_USER;
        protected global::Ext.Net.DateField dateHANDLE_DATE;
    }
}
