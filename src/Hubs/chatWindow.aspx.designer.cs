namespace ALSAREL.Site.Hubs
{
    public partial class chatWindow
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hdUserId;
        protected global::Ext.Net.Hidden hdUserName;
        protected global::Ext.Net.Hidden hdToUserId;
        protected global::Ext.Net.Hidden hdToUserName;
        protected global::Ext.Net.Panel panelReceive;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::Ext.Net.ToolbarFill ToolbarFill1;
        protected global::Ext.Net.Button btnHistory;
        protected global::Ext.Net.HtmlEditor htmlSend;
        protected global::Ext.Net.Button btnSend;
        protected global::Ext.Net.Button btnClose;
    }
}
