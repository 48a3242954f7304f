namespace ALSAREL.Site.EAMS.Archives
{
    public partial class InstrumentCustomPara
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden hdnFlag;

        protected global::Ext.Net.Hidden hdnJson;

        protected global::Ext.Net.Hidden hdnInstrumentClassification;

        protected global::Ext.Net.TreePanel tpnlInstrumentClassification;

        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;

        protected global::Ext.Net.GridPanel gpnlInstrumentPara;

        protected global::Ext.Net.Store sreInstrumentPara;

        protected global::Ext.Net.Window pnlInstrumentParaDetail;

        protected global::Ext.Net.FormPanel fplInstrumentParaDetail;

        protected global::Ext.Net.Hidden hdnParaId;

        protected global::Ext.Net.TextField tfdSortName;

        protected global::Ext.Net.Hidden hdnSortId;

        protected global::Ext.Net.SelectBox sbxUnit;

        protected global::Ext.Net.Store sreUnit;

        protected global::Ext.Net.Button btnSave;
    }
}
