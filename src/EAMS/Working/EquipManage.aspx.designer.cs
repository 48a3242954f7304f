namespace ALSAREL.Site.EAMS.Working
{
    public partial class EquipManage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnEquipId;
        protected global::Ext.Net.Hidden hdnEquipName;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Viewport Viewport1;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpnlEquip;
        protected global::Ext.Net.Store sreEquip;
        protected global::Ext.Net.GridView GridView2;
        protected global::Ext.Net.Grouping Grouping1;
        protected global::Ext.Net.Window WinEquip;
        protected global::Ext.Net.FormPanel fpnlEquip;
        protected global::Ext.Net.Toolbar Toolbar1;
        protected global::Ext.Net.Button Button4;
        protected global::Ext.Net.TextField txtEquipId;
        protected global::Ext.Net.TextField txtEquipName;
    }
}
