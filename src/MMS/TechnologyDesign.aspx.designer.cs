namespace ALSAREL.Site.MMS
{
    public partial class TechnologyDesign
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.GridPanel gpnlUnDesignedOrder;

        protected global::Ext.Net.Store sreUnDesignedOrder;

        protected global::Ext.Net.GridPanel gpnlDesignedOrder;

        protected global::Ext.Net.Store sreDesignedOrder;
    }
}
