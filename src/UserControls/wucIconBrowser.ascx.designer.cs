namespace ALSAREL.Site.UserControls
{
    public partial class wucIconBrowser
    {
        protected global::Ext.Net.Store Store1;
    }
}
