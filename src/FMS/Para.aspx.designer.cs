namespace ALSAREL.Site.FMS
{
    public partial class Para
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden hdnJson;

        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;

        protected global::Ext.Net.GridPanel gpnlProductList;

        protected global::Ext.Net.Store sreProductList;

        protected global::Ext.Net.Model mdlProductList;
    }
}
