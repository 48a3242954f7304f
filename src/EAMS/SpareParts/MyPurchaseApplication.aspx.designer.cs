namespace ALSAREL.Site.EAMS.SpareParts
{
    public partial class MyPurchaseApplication
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.GridPanel gpnlDemand;
        protected global::Ext.Net.DateField dfdStart;
        protected global::Ext.Net.DateField dfdEnd;
        protected global::Ext.Net.Button Button1;
        protected global::Ext.Net.Store sreDemand;
        protected global::Ext.Net.Panel pnlSouth;
        protected global::Ext.Net.GridPanel gpnlDetail;
        protected global::Ext.Net.Store sreDetail;
    }
}
