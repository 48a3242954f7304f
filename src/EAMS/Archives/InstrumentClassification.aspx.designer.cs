namespace ALSAREL.Site.EAMS.Archives
{
    public partial class InstrumentClassification
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden hdnJson;

        protected global::Ext.Net.Hidden hdnFlag;

        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;

        protected global::Ext.Net.TreePanel tpnlInstrumentClassification;

        protected global::Ext.Net.TreeColumn TreeColumn1;

        protected global::Ext.Net.Column Column1;

        protected global::Ext.Net.Column Column2;

        protected global::Ext.Net.Panel pnlClassificationDetail;

        protected global::Ext.Net.FormPanel fplClassificationDetail;

        protected global::Ext.Net.TextField txtParentId;

        protected global::Ext.Net.TextField txtSortId;

        protected global::Ext.Net.TextField txtSortName;

        protected global::Ext.Net.TextArea txtSortDscr;

        protected global::Ext.Net.TextArea txtRemark;
    }
}
