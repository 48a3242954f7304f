namespace ALSAREL.Site.UserControls
{
    public partial class wucInfoPanel
    {
        protected global::Ext.Net.Panel ImgDetailPanel;
    }
}
