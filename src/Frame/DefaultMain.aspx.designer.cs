namespace ALSAREL.Site.Frame
{
    public partial class DefaultMain
    {
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnUserId;
        protected global::Ext.Net.Hidden hdnUserName;
        protected global::Ext.Net.Hidden hdnUserAccount;
        protected global::Ext.Net.Hidden hdnToUserId;
        protected global::Ext.Net.Hidden hdnToUserName;
        protected global::Ext.Net.Hidden hdnMessageId;
        protected global::Ext.Net.Viewport ctl06;
        protected global::Ext.Net.Panel panelTop;
        protected global::Ext.Net.ImageButton ibtnShow;
        protected global::Ext.Net.ImageButton ibtnHide;
        protected global::Ext.Net.Toolbar Toolbar1;
        protected global::Ext.Net.Label lblDate;
        protected global::Ext.Net.SplitButton btnUser;
        protected global::Ext.Net.Panel pnlUserInfo;
        protected global::Ext.Net.ToolbarSeparator ToolbarSeparator3;
        protected global::Ext.Net.ToolbarSeparator ToolbarSeparator1;
        protected global::Ext.Net.ToolbarSeparator ToolbarSeparator2;
        protected global::Ext.Net.ToolbarSeparator ToolbarSeparator5;
        protected global::Ext.Net.ImageButton BtnSafeExit;
        protected global::Ext.Net.Toolbar leftToolbar;
        protected global::Ext.Net.Panel pnlLeft;
        protected global::Ext.Net.TreePanel menuTree;
        protected global::Ext.Net.TabPanel tplCenter;
        protected global::Ext.Net.Panel Panel1;
        protected global::Ext.Net.TabCloseMenu TabCloseMenu1;
        protected global::Ext.Net.Panel panelUser;
        protected global::Ext.Net.TreePanel tpUser;
        protected global::Ext.Net.Window winPassword;
        protected global::Ext.Net.FormPanel panelUserInfo;
        protected global::Ext.Net.TextField tfUserAccount;
        protected global::Ext.Net.TextField tfUserName;
        protected global::Ext.Net.TextField tfCurrentPassword;
        protected global::Ext.Net.TextField tfNewPassword;
        protected global::Ext.Net.TextField tfCNewPassword;
        protected global::Ext.Net.Button btnSavePassword;
        protected global::Ext.Net.Button btnClosePassword;
        protected global::Ext.Net.StatusBar PasswordStatusBar;
        protected global::Ext.Net.KeyMap ctl86;
    }
}
