namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class SpecialEquipmentPlanDetailEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hidJson;
        protected global::Ext.Net.GridPanel gpnlUnEquipment;
        protected global::Ext.Net.Store sreUnEquipment;
        protected global::Ext.Net.Model mdlUnEquipment;
        protected global::Ext.Net.GridPanel gpnlAlreadyEquipment;
        protected global::Ext.Net.Store sreAlreadyEquipment;
        protected global::Ext.Net.Model mdlAlreadyEquipment;
    }
}
