/*
 * Handles the pad login form. The account is looked up by its normalized name and the password is
 * compared as an MD5 hash. On a match, two cookies are written before redirecting to
 * Checklogin.aspx. The plain userinfo2 cookie carries the URL-encoded user id, number and name,
 * which Checklogin and Wischecknum read back. setCookie issues a forms-authentication ticket whose
 * user data packs id|num|account|name, and it logs the login.
 */
using ALSAREL.Component.Tools.DotNetEncrypt;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.WIS_pad
{
    public partial class login : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           

        }

        protected void Login_Click(object sender, EventArgs e)
        {
            string username = Request.Form["username"];
            string password = Request.Form["password"];

            if (username == "" || password == "")
            {
                X.Msg.Alert("提示", "用户名和密码不能为空！").Show();
            }
            else
            {
                bllUserManage _UserManage = new bllUserManage();
                // The account is upper-cased, trimmed, stripped of apostrophes and HTML-encoded
                // before the lookup, so matching is done on that form.
                DataTable dt = _UserManage.FindUserByAccount(Server.HtmlEncode(username.ToUpper().Trim().Replace("'", "")));
                if (dt == null || dt.Rows.Count == 0)//用户不存在
                {

                    X.Msg.Alert("提示", "用户名不存在！").Show();

                }
                else if (dt.Rows[0]["USER_PWD"].ToString().Trim() == Md5Helper.MD5(password,32))//密码正确
                {
                      // Reached only when the trimmed stored USER_PWD equals
                      // Md5Helper.MD5(password, 32) of the typed password.
                      string id = dt.Rows[0]["USER_ID"].ToString();
                    string num = dt.Rows[0]["USER_NUM"].ToString();
                    string name = dt.Rows[0]["USER_NAME"].ToString();
                    string account = dt.Rows[0]["USER_ACCOUNT"].ToString();

                    // Pipe-separated user data stored in the auth ticket, in the order id, num,
                    // account, name.
                    string userData = id + "|" + num + "|" + account + "|" + name;


                    HttpCookie cook2 = new HttpCookie("userinfo2");
                    cook2.Values["userid"] = HttpUtility.UrlEncode(id);
                    cook2.Values["usernum"] = HttpUtility.UrlEncode(num);
                    cook2.Values["username"] = HttpUtility.UrlEncode(name);
                    Response.AppendCookie(cook2);
                    setCookie(id, userData);
                    // Passing false lets the response finish instead of ending it, so the appended
                    // cookies go out with the redirect.
                    Response.Redirect("Checklogin.aspx", false);


                }
                else
                {
                    X.Msg.Alert("提示", "用户密码错误！").Show();
                }

            }
        }

        /// <summary>
        /// Builds a forms-auth cookie for the given user id and swaps its ticket for one that
        /// expires 24 hours from now and carries userData.
        /// </summary>
        protected void setCookie(string cookieNmae, string userData)
        {
            //首先赋给Cookie   
            System.Web.HttpCookie oldCookie = System.Web.Security.FormsAuthentication.GetAuthCookie(cookieNmae, false);
            // 将Cookie解密   
            System.Web.Security.FormsAuthenticationTicket oldTicket = System.Web.Security.FormsAuthentication.Decrypt(oldCookie.Value);
            // 创建新的票据，保存用户数据
            System.Web.Security.FormsAuthenticationTicket newTicket = new System.Web.Security.FormsAuthenticationTicket(1,
               oldTicket.Name,
               oldTicket.IssueDate,
               DateTime.Now.AddHours(24),
               oldTicket.IsPersistent,
               userData,
               System.Web.Security.FormsAuthentication.FormsCookiePath);
            // 加密票据   
            oldCookie.Value = System.Web.Security.FormsAuthentication.Encrypt(newTicket);
            //回写票据
            Context.Response.Cookies.Add(oldCookie);

            // Login log entry whose user id is the value passed in as cookieNmae.
            WELVALIA_LOG log = new WELVALIA_LOG();
            log.LOG_TYPE = (double)((int)enum_log_type.用户登录);
            log.LOG_CONTENT = "用户登陆";
            log.LOG_APP = "WELVALIA";
            log.LOG_PAGE = "Login.aspx";
            log.LOG_USERID = cookieNmae;
            bllLog.SaveLog(log);
        }

    }




}
