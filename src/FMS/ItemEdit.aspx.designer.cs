namespace ALSAREL.Site.FMS
{
    public partial class ItemEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden hdnItemId;

        protected global::Ext.Net.Hidden hdnJson;

        protected global::Ext.Net.GridPanel gpnlItemPara;

        protected global::Ext.Net.Store sreItemPara;

        protected global::Ext.Net.FormPanel fplDetail;

        protected global::Ext.Net.Hidden hdnPID;

        protected global::Ext.Net.Button btnSave;

        protected global::Ext.Net.Window winEditor;
    }
}
