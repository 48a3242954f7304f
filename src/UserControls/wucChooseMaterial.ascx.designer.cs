namespace ALSAREL.Site.UserControls
{
    public partial class wucChooseMaterial
    {
        protected global::Ext.Net.ComboBox cbxMaterialId;
        protected global::Ext.Net.TextField lblMaterialName;
        protected global::Ext.Net.TextField lblSpecDscr;
        protected global::Ext.Net.TextField lblTextureDscr;
    }
}
