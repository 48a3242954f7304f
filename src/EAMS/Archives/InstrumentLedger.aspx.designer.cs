namespace ALSAREL.Site.EAMS.Archives
{
    public partial class InstrumentLedger
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden hdnInstrumentClassification;

        protected global::Ext.Net.Hidden hdnDepartment;

        protected global::Ext.Net.Hidden hdnJson;

        protected global::Ext.Net.TreePanel tpnlInstrumentClassification;

        protected global::Ext.Net.TreePanel tpnlInstitution;

        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;

        protected global::Ext.Net.GridPanel gpnlInstrumentLedger;

        protected global::Ext.Net.Store sreInstrumentLedger;

        protected global::Ext.Net.TabPanel tpnlInfo;

        protected global::Ext.Net.FormPanel fpnlBasicInfo;

        protected global::Ext.Net.Hidden hdnPID;

        protected global::Ext.Net.Hidden hdnSortID;

        protected global::Ext.Net.FormPanel fpnlInspectInfo;

        protected global::Ext.Net.SelectBox SelectBox1;

        protected global::Ext.Net.Store sreInspectType;

        protected global::Ext.Net.Model Model3;

        protected global::Ext.Net.Panel pnlInstrumentPara;

        protected global::Ext.Net.Panel pnlInspect;

        protected global::Ext.Net.GridPanel gpnlInspect;

        protected global::Ext.Net.Store Store1;

        protected global::Ext.Net.Model Model2;

        protected global::Ext.Net.Panel pnlPlan;

        protected global::Ext.Net.GridPanel gpnlPlan;

        protected global::Ext.Net.Store Store2;

        protected global::Ext.Net.Model Model1;
    }
}
