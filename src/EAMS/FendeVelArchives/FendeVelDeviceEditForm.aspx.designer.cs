namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class FendeVelDeviceEditForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnParaJson;
        protected global::Ext.Net.FormPanel fpnlBasicInfo;
        protected global::Ext.Net.Button btnSave;
    }
}
