namespace ALSAREL.Site.SiteManagement.OrganizManagement
{
    public partial class Organiza
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager OrganizaManage;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.TreePanel treePanel;
        protected global::Ext.Net.TreeStore TreeStore1;
        protected global::Ext.Net.Model Model1;
        protected global::Ext.Net.TreeColumn Column4;
        protected global::Ext.Net.Column Column2;
        protected global::Ext.Net.Column Column5;
    }
}
