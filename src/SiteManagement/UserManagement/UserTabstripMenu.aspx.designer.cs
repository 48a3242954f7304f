namespace ALSAREL.Site.SiteManagement.UserManagement
{
    public partial class UserTabstripMenu
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager UserAddTabResourceMgr;
        protected global::Ext.Net.Hidden hdUserId;
        protected global::Ext.Net.TabPanel TabPanel1;
        protected global::Ext.Net.Panel BasicsPal;
        protected global::Ext.Net.Panel Panel1;
        protected global::Ext.Net.Panel Panel3;
        protected global::Ext.Net.TextField UserNum;
        protected global::Ext.Net.TextField UserAccount;
        protected global::Ext.Net.ComboBox UserSex;
        protected global::Ext.Net.ComboBox UserEnable;
        protected global::Ext.Net.ComboBox IsManager;
        protected global::Ext.Net.TextField CreateUser;
        protected global::Ext.Net.TextField ModifyUser;
        protected global::Ext.Net.Panel Panel4;
        protected global::Ext.Net.TextField UserName;
        protected global::Ext.Net.TextField UserMobile;
        protected global::Ext.Net.TextField UserEmail;
        protected global::Ext.Net.TextField USERCARD;
        protected global::Ext.Net.TextField CreateTime;
        protected global::Ext.Net.TextField ModifyTime;
        protected global::Ext.Net.Panel Panel2;
        protected global::Ext.Net.TextField RoleName;
        protected global::Ext.Net.TextArea UserRemark;
        protected global::Ext.Net.Button SaveBasic;
        protected global::Ext.Net.Button CancelBasic;
        protected global::Ext.Net.Panel DepartmentPal;
        protected global::Ext.Net.TreePanel TreeDepart;
        protected global::Ext.Net.Button DepartmentSave;
        protected global::Ext.Net.Button Button2;
        protected global::Ext.Net.Panel RoleManage;
        protected global::Ext.Net.TreePanel TreeRole;
        protected global::Ext.Net.Button btnRoleManage;
        protected global::Ext.Net.Button Button3;
        protected global::Ext.Net.Panel GroupPal;
        protected global::Ext.Net.TreePanel TreeGroupMain;
        protected global::Ext.Net.Button btnGroupSave;
        protected global::Ext.Net.Button Button4;
        protected global::Ext.Net.FormPanel AppendPanel;
        protected global::ALSAREL.Site.UserControls.wucAppendProperty UserAppend;
        protected global::Ext.Net.Button btnAppend;
        protected global::Ext.Net.Button CanelButton;
    }
}
