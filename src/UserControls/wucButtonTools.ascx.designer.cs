namespace ALSAREL.Site.UserControls
{
    public partial class wucButtonTools
    {
        protected global::Ext.Net.Hidden hdnMenu;
        protected global::Ext.Net.Hidden hdnUser;
        protected global::Ext.Net.Toolbar btgButtonTools;
    }
}
