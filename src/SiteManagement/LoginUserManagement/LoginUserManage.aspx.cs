/*
 * Shows the signed-in user's own profile and lets them save a new mobile number, email and extra
 * properties. The user ID is read afresh from PageBase.LoginUserInfo at each step rather than held
 * in a field. On the first request, an admin login only gets a disabled save button and no data is
 * loaded. Any other user has their details read from the first row that bllUserManage returns and
 * their extra properties loaded through the UserAppend control. Saving updates the user record
 * first, and only then saves the extra properties and writes a log entry.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Ext.Net;

using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Core.Model;

namespace ALSAREL.Site.SiteManagement.LoginUserManagement
{
    /// <summary>
    /// Derives from Page directly rather than PageBase, so it reaches the current user and logging
    /// through PageBase's nested LoginUserInfo type and its static WriteLog.
    /// </summary>
    public class LoginUserManage : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.ResourceManager ResourceManager1;
        protected Ext.Net.Viewport Viewport1;
        protected Ext.Net.Button btnSave;
        protected Ext.Net.Panel Panel9;
        protected Ext.Net.Container Container1;
        protected Ext.Net.FieldSet FieldSet2;
        protected Ext.Net.TextField USER_NUM;
        protected Ext.Net.TextField USER_ACCOUNT;
        protected Ext.Net.TextField USER_NAME;
        protected Ext.Net.TextField USER_SEX;
        protected Ext.Net.TextField usercard;
        protected Ext.Net.TextField ENABLE;
        protected Ext.Net.TextField ONLINE_STATE;
        protected Ext.Net.TextField LOGIN_DATE;
        protected Ext.Net.FieldSet FieldSet3;
        protected Ext.Net.TextField MOBILE;
        protected Ext.Net.TextField EMAIL;
        protected Ext.Net.FormPanel AppendPanel;
        protected ALSAREL.Site.UserControls.wucAppendProperty UserAppend;
        protected Ext.Net.FieldSet FieldSet4;
        protected Ext.Net.TextField CREATE_USERID;
        protected Ext.Net.TextField CREATE_DATE;
        protected Ext.Net.TextField MODIFY_USERID;
        protected Ext.Net.TextField MODIFY_DATE;
        protected Ext.Net.TextArea USER_REMARK;

        private bllUserManage _bllUserManage = new bllUserManage();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on the initial request only; a postback keeps whatever values the fields
            // already carry.
            if (!IsPostBack)
            {
                string userId = (new PageBase.LoginUserInfo()).UserID;
                // The admin account gets a disabled save button, and its fields are never filled.
                if (userId == "admin")
                {
                   this.btnSave.Disabled = true;
                }
                else
                {
                    LoadLoginUser();
                    LoadAppendByUserID();
                }
            }
        }

       /// <summary>
       /// 绑定用户基本信息
       /// </summary> 
        public void LoadLoginUser()
        {

            DataTable dt = this._bllUserManage.GetUserByUID((new PageBase.LoginUserInfo()).UserID);

            // Every field is read from row 0; some column names differ from the control names,
            // such as sex, online and enable_chinese, which feed the sex, online-state and enabled
            // boxes.
            this.USER_NUM.Text = dt.Rows[0]["USER_NUM"].ToString();
            this.USER_ACCOUNT.Text = dt.Rows[0]["USER_ACCOUNT"].ToString();
            this.USER_NAME.Text = dt.Rows[0]["USER_NAME"].ToString();
            this.USER_SEX.Text = dt.Rows[0]["sex"].ToString();
            this.ONLINE_STATE.Text = dt.Rows[0]["online"].ToString();
            this.LOGIN_DATE.Text = dt.Rows[0]["LOGIN_DATE"].ToString();
            this.MOBILE.Text = dt.Rows[0]["MOBILE"].ToString();
            this.EMAIL.Text = dt.Rows[0]["EMAIL"].ToString();
            this.ENABLE.Text = dt.Rows[0]["enable_chinese"].ToString();
            this.CREATE_USERID.Text = dt.Rows[0]["CREATE_USER"].ToString();
            this.CREATE_DATE.Text = dt.Rows[0]["CREATE_DATE"].ToString();
            this.MODIFY_USERID.Text = dt.Rows[0]["MODIFY_USER"].ToString();
            this.MODIFY_DATE.Text = dt.Rows[0]["MODIFY_DATE"].ToString();
            this.USER_REMARK.Text = dt.Rows[0]["USER_REMARK"].ToString();
            this.usercard.Text = dt.Rows[0]["USERCARD"].ToString();
        }

       /// <summary>
       /// 绑定用户附加属性
       /// </summary>
        public void LoadAppendByUserID()
        {
            this.UserAppend.GetAppendProperty((new PageBase.LoginUserInfo()).UserID);
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, System.EventArgs e)
        {

            WELVALIA_USERINFO userInfo = new WELVALIA_USERINFO();
            // Only mobile and email are taken from the form; language and theme are explicitly set
            // to null.
            userInfo.MOBILE = this.MOBILE.Text; ;
            userInfo.EMAIL = this.EMAIL.Text;
            userInfo.USER_LANGUAGE = null;
            userInfo.THEME = null;

            // The extra properties and the log entry follow only when the user update returns
            // true; a false result ends the handler without any message.
            if (this._bllUserManage.Update_USERINFRO_OWN((new PageBase.LoginUserInfo()).UserID, userInfo) == true)
            {
                this.UserAppend.SaveAppendProperty((new PageBase.LoginUserInfo()).UserID);

                //日志记录
                string system = "WELVALIA";
                string module = "用户附加属性";
                // The log type is the integer value of the LogType member, and the content records
                // the affected user ID.
                int type = (int)PELTARO.Component.Logging.LogType.修改数据;
                string content = "修改数据:" + (new PageBase.LoginUserInfo()).UserID;
                PageBase.WriteLog(system, module, type, content);
            }
        }

        public void loadUserOrginPost()
        {
            bllPost pb = new bllPost();
        }


    }
}
