namespace ALSAREL.Site.PMS
{
    public partial class PrcureOrderManageStandard
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden hidJson;

        protected global::Ext.Net.Hidden hidOrderAddPageID;

        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;

        protected global::Ext.Net.Panel pnlContract;

        protected global::Ext.Net.GridPanel gpOrder;

        protected global::Ext.Net.GridView GridView1;

        protected global::Ext.Net.Grouping Grouping2;

        protected global::Ext.Net.GridPanel gpOrderSubmit;

        protected global::Ext.Net.Toolbar Toolbar4;

        protected global::Ext.Net.DateField dfStart;

        protected global::Ext.Net.DateField dfEnd;

        protected global::Ext.Net.GridView GridView4;

        protected global::Ext.Net.Grouping Grouping1;
    }
}
