/*
 * Signs users in. A first, non-ajax load runs the authorization status check and prefills the form
 * from a remember cookie. A user who is already authenticated is redirected to DefaultSwitch.aspx.
 * The submit button and the EnterLogin direct method both call NewMethod. It checks "admin"
 * against a hashed app setting and other accounts against the user table. setCookie then issues a
 * forms ticket carrying "id|number|account|name", stores or expires the remember cookie and logs
 * the login. Ordinary users are then marked online and redirected. Unnamed_Event saves a grant
 * code.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Ext.Net;
using ALSAREL.Core.Bussiness;
using ALSAREL.Component.Tools;
using ALSAREL.Core.Model;
using ALSAREL.Component.Configuration;
using ALSAREL.Component.Tools.DotNetConfig;
using ALSAREL.Component.Tools.DotNetEncrypt;
using PELTARO.Component.Logging;

namespace ALSAREL.Site.Frame
{
    public partial class Login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                
                // The status check runs first on every full load. When the status is not "3", it
                // shows an alert and reveals the grant field and register button.
                if (IsAuthorizationExpired())
                {
                    // setCookie writes this cookie when "remember" is ticked. Its saved name and
                    // password refill the form here, and the checkbox is ticked.
                    HttpCookie cookie = Request.Cookies["USER_COOKIE"];
                    if (cookie != null)
                    {
                        this.txtUserName.Text = cookie["UserName"];
                        this.txtPassword.Attributes.Add("value", cookie["UserPassword"]);
                        this.cbxRemember.Checked = true;
                    }
                    if (this.Context.User != null)
                    {
                        if (this.Context.User.Identity.IsAuthenticated)
                        {
                            X.Redirect("DefaultSwitch.aspx", "登陆成功，正在为您加载个人主页...");
                        }
                    }
                }               
            }

        }

        protected void btnSubmit_Click(object sender, DirectEventArgs e)
        {
            NewMethod();
        }

        private void NewMethod()
        {
            // The status check also runs before each login attempt, so any status alert appears
            // before the credentials are checked.
            if (!IsAuthorizationExpired())
                return;

            bllUserManage userMng = new bllUserManage();
            // The comparison ignores case, so "Admin" also takes the configuration path. That path
            // never touches the user table and never marks the account online.
            if (txtUserName.Text.ToLower() == "admin")//区分是用户还是管理员
            {

                if (ConfigHelper.GetAppSettings("AdminPassword") == Md5Helper.MD5(txtPassword.Text, 32))
                {
                    string strUserID = "admin";
                    string strPersonNum = "0";
                    string strAccount = "admin";
                    string strDLName = "系统管理员";
                    // The pipe-separated ticket data has the form "id|number|account|name". For
                    // admin it is fixed as "admin|0|admin|" followed by the display name.
                    string ticket = strUserID + "|" + strPersonNum + "|" + strAccount + "|" + strDLName;

                    FormsAuthentication.SetAuthCookie("admin", false);
                    setCookie(strUserID, ticket);
                    X.Redirect("DefaultSwitch.aspx", msg);
                }
                else
                {
                    X.Msg.Alert("提示", "管理员密码错误！").Show();
                }
            }
            else
            {
                // Before lookup, the name is upper-cased, trimmed, stripped of apostrophes and
                // HTML-encoded. For example, " user1 " is looked up as "USER1".
                DataTable dt = userMng.FindUserByAccount(Server.HtmlEncode(txtUserName.Text.ToUpper().Trim().Replace("'", "")));
                if (dt == null || dt.Rows.Count == 0)
                {

                    X.Msg.Alert("提示", "用户名不存在！").Show();

                }
                else
                    if (dt.Rows[0]["USER_PWD"].ToString().Trim() == Md5Helper.MD5(txtPassword.Text, 32))
                    {
                        string strUserID = dt.Rows[0]["USER_ID"].ToString();
                        string strPersonNum = dt.Rows[0]["USER_NUM"].ToString();
                        string strDLName = dt.Rows[0]["USER_NAME"].ToString();
                        string strAccount = dt.Rows[0]["USER_ACCOUNT"].ToString();
                        string ticket = strUserID + "|" + strPersonNum + "|" + strAccount + "|" + strDLName;

                        // The forms user name is USER_ID, not the account. setCookie then replaces
                        // the ticket so it carries the full user data.
                        FormsAuthentication.SetAuthCookie(dt.Rows[0]["USER_ID"].ToString(), false);
                        setCookie(strUserID, ticket);                       
                        // The redirect happens only when setting the state to online does not
                        // return -1. Otherwise the user stays on the page without a message.
                        if (userMng.UpdateUserState(dt.Rows[0]["USER_ID"].ToString(), (int)UserState.Online) != -1)
                        {                           
                            
                            X.Redirect("DefaultSwitch.aspx", msg);
                        }

                    }
                    else
                    {
                        X.Msg.Alert("提示", "用户密码错误！").Show();
                    }
            }


        }

        /// <summary>
        /// This is the redirect message after login. IsAuthorizationExpired replaces it with the
        /// status text when that text lacks "重新".
        /// </summary>
        string msg = "登陆成功，正在为您加载个人主页...";
        [DirectMethod]
        public void EnterLogin()
        {
            NewMethod();
        }
        //验证软件是否有效
        private bool IsAuthorizationExpired()
        {
            bllUserManage userMng = new bllUserManage();
            string str = userMng.Getauthorization();
            // Any status other than "3" is shown to the user, and the grant field and register
            // button are revealed.
            if (str != "3")
            {
                X.Msg.Alert("提示", str).Show();
                if (str.Contains("重新"))
                {
                    this.txtGrant.Hidden = false;
                    this.btnRegister.Hidden = false;
                    return true;
                }
                else
                {
                    this.txtGrant.Hidden = false;
                    this.btnRegister.Hidden = false;
                    msg = str;
                    return true;
                }
            }
            else
                return true;
        }

        protected void setCookie(string cookieName, string userData)
        {
            #region 修改authCookie中的userData
            // GetAuthCookie builds a forms cookie for the user named by cookieName. Decrypting its
            // ticket lets the new ticket keep the name, issue date and persistence.
            HttpCookie authCookie = FormsAuthentication.GetAuthCookie(cookieName, false);
            FormsAuthenticationTicket orgTicket = FormsAuthentication.Decrypt(authCookie.Value);
            // The ticket is rebuilt as version 1. It expires 24 hours after login, carries the
            // pipe-separated user data and uses the configured forms cookie path.
            FormsAuthenticationTicket newTicket = new FormsAuthenticationTicket(1,
                                                                                orgTicket.Name,
                                                                                orgTicket.IssueDate,
            //登录24小时过期
                                                                                 DateTime.Now.AddHours(24),
                                                                                orgTicket.IsPersistent,
                                                                                userData,
                                                                                FormsAuthentication.FormsCookiePath);
            authCookie.Value = FormsAuthentication.Encrypt(newTicket);
            Context.Response.Cookies.Add(authCookie);
            #endregion
            #region 选择保存用户信息
            // When "remember" is ticked, the trimmed name and password are kept for 7 days.
            // Otherwise the response's USER_COOKIE is expired at once so the browser drops it.
            HttpCookie ck = new HttpCookie("USER_COOKIE");
            if (cbxRemember.Checked)
            {
                //写入cookies 
                ck.Values.Add("UserName", txtUserName.Text.Trim());
                ck.Values.Add("UserPassword", txtPassword.Text.Trim());
                ck.Expires = System.DateTime.Now.AddDays(7);
                System.Web.HttpContext.Current.Response.Cookies.Add(ck);
            }
            else
            {
                if (Response.Cookies["USER_COOKIE"] != null)
                {
                    Response.Cookies["USER_COOKIE"].Expires = DateTime.Now;
                }
            }
            #endregion

            #region 写入日志

            // Every successful login is logged with the user id as LOG_USERID. This happens before
            // the caller marks the user online.
            WELVALIA_LOG _WelvaliaLog = new WELVALIA_LOG();
            _WelvaliaLog.LOG_TYPE = (double)LogType.UserLogin;
            _WelvaliaLog.LOG_CONTENT = "用户登陆";
            _WelvaliaLog.LOG_APP = "WELVALIA";
            _WelvaliaLog.LOG_PAGE = "Login.aspx";
            _WelvaliaLog.LOG_USERID = cookieName;
            bllLog.SaveLog(_WelvaliaLog);
            #endregion
        }

        [DirectMethod]
        public void Unnamed_Event()
        {
            bllUserManage userMng = new bllUserManage();
            // A blank or whitespace-only grant code is rejected before anything is saved.
            if (string.IsNullOrWhiteSpace(txtGrant.Text))
            {
                X.Msg.Alert("提示", "授权码不可为空！").Show();
                return;
            }

            // Any positive result counts as successful registration. Zero or less reports failure.
            int result = userMng.SaveGrant(txtGrant.Text);
            if (result>0)
                X.Msg.Alert("提示", "注册成功，请刷新页面！").Show();
            else
                X.Msg.Alert("提示", "注册失败，请联系管理员！").Show();


        }
    }
}
