namespace ALSAREL.Site.BOM
{
    public partial class SelectNextStepUsers
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.TreePanel tpnlUser;

        protected global::Ext.Net.TreeView tpnlUserView;

        protected global::Ext.Net.Button btnSelectUser;
    }
}
