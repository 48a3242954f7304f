namespace ALSAREL.Site.SiteManagement.UserManagement
{
    public partial class UserEditWinForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager UserEditWFMan;
        protected global::Ext.Net.Hidden hdUserId;
        protected global::Ext.Net.Panel EditUserMesPal;
        protected global::Ext.Net.Panel Panel5;
        protected global::Ext.Net.Panel Panel6;
        protected global::Ext.Net.TextField USER_NUM;
        protected global::Ext.Net.TextField USER_ACCOUNT;
        protected global::Ext.Net.ComboBox USER_SEX;
        protected global::Ext.Net.ComboBox ENABLE;
        protected global::Ext.Net.ComboBox IsManager;
        protected global::Ext.Net.TextField CREATE_USERID;
        protected global::Ext.Net.TextField MODIFY_USERID;
        protected global::Ext.Net.Panel Panel7;
        protected global::Ext.Net.TextField USER_NAME;
        protected global::Ext.Net.TextField EMAIL;
        protected global::Ext.Net.TextField MOBILE;
        protected global::Ext.Net.TextField USERCARD;
        protected global::Ext.Net.TextField CREATE_DATE;
        protected global::Ext.Net.TextField MODIFY_DATE;
        protected global::Ext.Net.Panel Panel8;
        protected global::Ext.Net.TextField TextField14;
        protected global::Ext.Net.TextArea USER_REMARK;
        protected global::Ext.Net.Button EditUserInfo;
        protected global::Ext.Net.Button EditCanle;
        protected global::Ext.Net.Panel EditUserOrganiza;
        protected global::Ext.Net.TreePanel EditOrganizaTree;
        protected global::Ext.Net.Button SaveEditOrganiza;
        protected global::Ext.Net.Button EditOrganCancel;
        protected global::Ext.Net.Panel EditUserRole;
        protected global::Ext.Net.TreePanel EditRoleTree;
        protected global::Ext.Net.Button SaveEditRole;
        protected global::Ext.Net.Button EditRoleCancel;
        protected global::Ext.Net.Panel EditUserGroup;
        protected global::Ext.Net.TreePanel EditGroupTree;
        protected global::Ext.Net.Button SaveEditGroup;
        protected global::Ext.Net.Button EditGroupCancel;
        protected global::Ext.Net.FormPanel AppendPanel;
        protected global::ALSAREL.Site.UserControls.wucAppendProperty UserAppend;
        protected global::Ext.Net.Button SaveAppend;
        protected global::Ext.Net.Button AppendCancel;
    }
}
