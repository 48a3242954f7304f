namespace ALSAREL.Site.SiteManagement.AppendProperty
{
    public partial class AppendPropertyIndex
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.TreePanel treeFunction;

        protected global::Ext.Net.Window winFunction;

        protected global::Ext.Net.TextField txtFunctionId;

        protected global::Ext.Net.TextField txtFunctionName;

        protected global::Ext.Net.TextField txtFunctionRemark;
    }
}
