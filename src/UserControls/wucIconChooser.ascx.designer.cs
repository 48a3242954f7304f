namespace ALSAREL.Site.UserControls
{
    public partial class wucIconChooser
    {
        protected global::Ext.Net.Window ImgChooserDlg;
        protected global::Ext.Net.ComboBox cbxFilter;
    }
}
