namespace ALSAREL.Site.FMS
{
    public partial class OrderMaterialPrice
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden hdnJson;

        protected global::Ext.Net.Hidden hdnMaterial;

        protected global::Ext.Net.Hidden hdnOrder;

        protected global::Ext.Net.Hidden hdnMaterialName;

        protected global::Ext.Net.Hidden hdnPID;

        protected global::Ext.Net.TaskManager TaskManager1;

        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;

        protected global::Ext.Net.FormPanel fpnlDetail;

        protected global::Ext.Net.Window winResult;

        protected global::Ext.Net.GridPanel gpnlResult;

        protected global::Ext.Net.Button btnView;

        protected global::Ext.Net.Store sreResult;

        protected global::Ext.Net.Model mdlResult;

        protected global::Ext.Net.Grouping Grouping1;

        protected global::Ext.Net.Button btnClose;
    }
}
