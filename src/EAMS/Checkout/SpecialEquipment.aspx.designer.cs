namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class SpecialEquipment
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnSpecialType;
        protected global::Ext.Net.TreePanel tpnlType;
        protected global::Ext.Net.TreePanel tpnlDept;
        protected global::Ext.Net.Panel Panel1;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpnlSpecial;
        protected global::Ext.Net.Store sreSpecial;
        protected global::Ext.Net.Window winDetail;
        protected global::Ext.Net.FormPanel fplDetail;
        protected global::Ext.Net.Hidden hdnId;
        protected global::Ext.Net.Hidden hdnDeviceId;
        protected global::ALSAREL.Site.UserControls.Device.wucChooseDevice wucChooseDevice;
        protected global::Ext.Net.SelectBox sbSpecialType;
        protected global::Ext.Net.Store sreSpecialType;
        protected global::Ext.Net.Model Model1;
        protected global::Ext.Net.SelectBox sbSecurityLevel;
        protected global::Ext.Net.Store sreSecurityLevel;
        protected global::Ext.Net.Model Model3;
        protected global::Ext.Net.DateField dfLast;
        protected global::Ext.Net.DateField dfNext;
        protected global::Ext.Net.NumberField nfInspect;
        protected global::Ext.Net.NumberField nfWarnCycle;
        protected global::Ext.Net.TextField tfPerson;
        protected global::Ext.Net.SelectBox sbInspectType;
        protected global::Ext.Net.Store sreInspectType;
        protected global::Ext.Net.Model Model2;
        protected global::Ext.Net.SelectBox sbxInspectDept;
        protected global::Ext.Net.Store sreInspectDept;
        protected global::Ext.Net.Model mdlInspectDept;
        protected global::Ext.Net.Button Button1;
        protected global::Ext.Net.Button Button2;
    }
}
