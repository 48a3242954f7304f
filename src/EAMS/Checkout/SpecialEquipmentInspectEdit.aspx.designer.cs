namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class SpecialEquipmentInspectEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
    }
}
