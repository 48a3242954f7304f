namespace ALSAREL.Site.EAMS.Fault
{
    public partial class FaultLatentEditPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager rscmagFaultLatentEdit;
        protected global::Ext.Net.Hidden hdnDeviceID;
        protected global::Ext.Net.Hidden P_ID;
        protected global::Ext.Net.Panel Panel2;
        protected global::Ext.Net.TextField txtP_ID;
        protected global::Ext.Net.ComboBox cbxSORT_ID;
        protected global::Ext.Net.Store storeSort;
        protected global::Ext.Net.ComboBox cbxFAULTY_ID;
        protected global::Ext.Net.Store storeFaulty;
        protected global::Ext.Net.ComboBox cbxDEVICE;
        protected global::Ext.Net.Store StoreDEVICE;
        protected global::Ext.Net.DateField dateSTART_DATE;
        protected global::Ext.Net.ComboBox cbxState;
        protected global::Ext.Net.DateField dateEND_DATE;
        protected global::Ext.Net.TextArea txtFAULTY_CONTENT;
        protected global::Ext.Net.TextArea txtREASON;
        protected global::Ext.Net.TextArea txtFAULTY_HANDLE;
        protected global::Ext.Net.TextArea txtLESSON;
        protected global::Ext.Net.TextArea txtACTION;
        protected global::Ext.Net.TextArea txtREMARK;
        protected global::Ext.Net.TextField txtHANDLE_USER;
        protected global::Ext.Net.DateField dateHANDLE_DATE;
        protected global::Ext.Net.TextField txtCREATE_USER;
        protected global::Ext.Net.TextField txtCREATE_DATE;
        protected global::Ext.Net.Button btnEditDangerSave;
        protected global::Ext.Net.Button Button2;
    }
}
