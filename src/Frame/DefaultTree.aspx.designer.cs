namespace ALSAREL.Site.Frame {
    
    
    public partial class DefaultTree {
        
        /// <summary>
        /// MainResourceMgr 控件。
        /// </summary>
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        
        /// <summary>
        /// hdnUserId 控件。
        /// </summary>
        protected global::Ext.Net.Hidden hdnUserId;
        
        /// <summary>
        /// hdnUserName 控件。
        /// </summary>
        protected global::Ext.Net.Hidden hdnUserName;
        
        /// <summary>
        /// hdnUserAccount 控件。
        /// </summary>
        protected global::Ext.Net.Hidden hdnUserAccount;
        
        /// <summary>
        /// hdnToUserId 控件。
        /// </summary>
        protected global::Ext.Net.Hidden hdnToUserId;
        
        /// <summary>
        /// hdnToUserName 控件。
        /// </summary>
        protected global::Ext.Net.Hidden hdnToUserName;
        
        /// <summary>
        /// hdnMessageId 控件。
        /// </summary>
        protected global::Ext.Net.Hidden hdnMessageId;
        
        /// <summary>
        /// panelTop 控件。
        /// </summary>
        protected global::Ext.Net.Panel panelTop;
        
        /// <summary>
        /// lblDate 控件。
        /// </summary>
        protected global::Ext.Net.Label lblDate;
        
        /// <summary>
        /// Toolbar1 控件。
        /// </summary>
        protected global::Ext.Net.Toolbar Toolbar1;
        
        /// <summary>
        /// ttiUserOnline 控件。
        /// </summary>
        protected global::Ext.Net.ToolbarTextItem ttiUserOnline;
        
        /// <summary>
        /// ttiUserOnlineTask 控件。
        /// </summary>
        protected global::Ext.Net.Button ttiUserOnlineTask;
        
        /// <summary>
        /// ToolbarFill1 控件。
        /// </summary>
        protected global::Ext.Net.ToolbarFill ToolbarFill1;
        
        /// <summary>
        /// ToolbarSeparator3 控件。
        /// </summary>
        protected global::Ext.Net.ToolbarSeparator ToolbarSeparator3;
        
        /// <summary>
        /// btnChangePassword 控件。
        /// </summary>
        protected global::Ext.Net.ImageButton btnChangePassword;
        
        /// <summary>
        /// ToolbarSeparator5 控件。
        /// </summary>
        protected global::Ext.Net.ToolbarSeparator ToolbarSeparator5;
        
        /// <summary>
        /// BtnSafeExit 控件。
        /// </summary>
        protected global::Ext.Net.ImageButton BtnSafeExit;
        
        /// <summary>
        /// pnlLeft 控件。
        /// </summary>
        protected global::Ext.Net.Panel pnlLeft;
        
        /// <summary>
        /// tplCenter 控件。
        /// </summary>
        protected global::Ext.Net.TabPanel tplCenter;
        
        /// <summary>
        /// Panel1 控件。
        /// </summary>
        protected global::Ext.Net.Panel Panel1;
        
        /// <summary>
        /// TabCloseMenu1 控件。
        /// </summary>
        protected global::Ext.Net.TabCloseMenu TabCloseMenu1;
        
        /// <summary>
        /// panelUser 控件。
        /// </summary>
        protected global::Ext.Net.Panel panelUser;
        
        /// <summary>
        /// tpUser 控件。
        /// </summary>
        protected global::Ext.Net.TreePanel tpUser;
        
        /// <summary>
        /// winPassword 控件。
        /// </summary>
        protected global::Ext.Net.Window winPassword;
        
        /// <summary>
        /// panelUserInfo 控件。
        /// </summary>
        protected global::Ext.Net.FormPanel panelUserInfo;
        
        /// <summary>
        /// tfUserAccount 控件。
        /// </summary>
        protected global::Ext.Net.TextField tfUserAccount;
        
        /// <summary>
        /// tfUserName 控件。
        /// </summary>
        protected global::Ext.Net.TextField tfUserName;
        
        /// <summary>
        /// tfCurrentPassword 控件。
        /// </summary>
        protected global::Ext.Net.TextField tfCurrentPassword;
        
        /// <summary>
        /// tfNewPassword 控件。
        /// </summary>
        protected global::Ext.Net.TextField tfNewPassword;
        
        /// <summary>
        /// tfCNewPassword 控件。
        /// </summary>
        protected global::Ext.Net.TextField tfCNewPassword;
        
        /// <summary>
        /// btnSavePassword 控件。
        /// </summary>
        protected global::Ext.Net.Button btnSavePassword;
        
        /// <summary>
        /// btnClosePassword 控件。
        /// </summary>
        protected global::Ext.Net.Button btnClosePassword;
        
        /// <summary>
        /// PasswordStatusBar 控件。
        /// </summary>
        protected global::Ext.Net.StatusBar PasswordStatusBar;
        
        /// <summary>
        /// FlowMessageWin 控件。
        /// </summary>
        protected global::Ext.Net.Window FlowMessageWin;
        
        /// <summary>
        /// FlowMessage 控件。
        /// </summary>
        protected global::Ext.Net.DisplayField FlowMessage;
    }
}
