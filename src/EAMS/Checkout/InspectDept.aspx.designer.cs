namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class InspectDept
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager ResourceManager1;
        protected global::Ext.Net.Hidden hidInspectDeptNewPageID;
        protected global::Ext.Net.Hidden hidJson;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpnlInspectDept;
        protected global::Ext.Net.Store srcInspectDept;
        protected global::Ext.Net.Window winInspectDept;
        protected global::Ext.Net.FormPanel fplInspectDept;
        protected global::Ext.Net.Hidden hidDeptId;
        protected global::Ext.Net.Button Button1;
        protected global::Ext.Net.Button Button2;
    }
}
