/*
 * Handles a login page that signs a user in either by account name and password or by card number
 * alone. Both paths look the user up through bllUserManage and write a "userinfo" cookie holding
 * URL-encoded user fields. They then call setCookie to issue a forms-authentication ticket
 * carrying a pipe-joined user string and to save a login log entry, set the user state to 1 and
 * redirect to Bglogin.aspx. The focus handlers only attach select-on-click script to the text
 * boxes, and exit_Click emits script that closes the browser window.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetEncrypt;
using System.Web.Security;
using Ext.Net;
using ALSAREL.Component.Tools;
using FastReport.Utils;

namespace ALSAREL.Site.WIS_WPC
{
    public class login : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm loginform;
        protected System.Web.UI.WebControls.TextBox username;
        protected System.Web.UI.WebControls.TextBox cardnumber;
        protected System.Web.UI.WebControls.Button cardlogin;
        protected System.Web.UI.WebControls.TextBox password;
        protected System.Web.UI.WebControls.Button Btnlogin;
        protected System.Web.UI.WebControls.Button exit;

        private void IEclear()
        {
            System.Diagnostics.Process myProcess = new System.Diagnostics.Process();
            myProcess.StartInfo.FileName = "RunDll32.exe";
            myProcess.StartInfo.Arguments = "InetCpl.cpl,ClearMyTracksByProcess 2";
            myProcess.StartInfo.UseShellExecute = false;
            myProcess.StartInfo.RedirectStandardInput = true;
            myProcess.StartInfo.RedirectStandardOutput = true;
            myProcess.StartInfo.RedirectStandardError = true;
            myProcess.StartInfo.CreateNoWindow = true;
            myProcess.Start();
        }
        protected void Page_Load(object sender, EventArgs e)
        {
          
        }
        protected void login_Click(object sender, EventArgs e)
        {
            // The typed account is upper-cased, trimmed, stripped of single quotes and
            // HTML-encoded before lookup, so " ab'c " is searched as "ABC".
            bllUserManage buser = new bllUserManage();
            //非法用户过滤
            string user = Server.HtmlEncode(this.username.Text.ToUpper().Trim().Replace("'", ""));
            //查询系统用户是否存在
            DataTable dt = buser.FindUserByAccount(user);
            // A null or empty result stops here with an alert script written into the response,
            // and no cookie is issued.
            if (dt == null || dt.Rows.Count == 0)
            {
                Response.Write("<script>alert('用户名不存在!')</script>");
                return;
            }
            // The stored USER_PWD, trimmed, is compared with the 32-character MD5 of the password
            // text as typed; unlike the account, the password is neither trimmed nor upper-cased.
            if (dt.Rows[0]["USER_PWD"].ToString().Trim() != Md5Helper.MD5(password.Text, 32))
            {
                Response.Write("<script>alert('密码错误!')</script>");
                return;
            }
            //表示用户已成功登录！
            string userid = dt.Rows[0]["USER_ID"].ToString();
            string usernum = dt.Rows[0]["USER_NUM"].ToString();
            string username = dt.Rows[0]["USER_NAME"].ToString();

            // Only the first matching row is used for every field below.
            HttpCookie usercookie = new HttpCookie("userinfo");//初使化并设置cookie名称

            usercookie.Values["userid"] = HttpUtility.UrlEncode(userid);
            usercookie.Values["usernum"] = HttpUtility.UrlEncode(usernum);
            usercookie.Values["username"] = HttpUtility.UrlEncode(username);

            Response.AppendCookie(usercookie);
            // The ticket's user data becomes "id|num|account|name", for example "7|A01|ABC|Li",
            // and the user id also serves as the ticket name.
            setCookie(userid, userid + "|" + usernum + "|" + dt.Rows[0]["USER_ACCOUNT"] + "|" + username);

            // Passing false lets the request continue, so the state update below still runs after
            // the redirect is set.
            Response.Redirect("Bglogin.aspx", false);

            //记录用户登录的时间
            buser.UpdateUserState(dt.Rows[0]["USER_ID"].ToString(), 1);
        }
        /// <summary>
        ///说明：用于选择文本
        /// </summary>      
        /// <param name="sender"></param>
        /// <param name="e"></param>

        protected void card_Click(object sender, EventArgs e)
        {
            // Focus sets the initial focus for this response, and the onclick attribute makes
            // later clicks select the whole field text.
            cardnumber.Focus();
            //选择卡号
            cardnumber.Attributes.Add("onclick", "this.focus();this.select();");
        }
        protected void user_Click(object sender, EventArgs e)
        {
            username.Focus();
            //选择用户
            username.Attributes.Add("onclick", "this.focus();this.select();");
        }
        protected void pass_Click(object sender, EventArgs e)
        {
            password.Focus();
            //选择密码
            password.Attributes.Add("onclick", "this.focus();this.select();");
        }

        //窗口关闭
        protected void exit_Click(object sender, EventArgs e)
        {
            // The script sets window.opener to null and reopens the current window in _self before
            // calling window.close().
            ClientScript.RegisterStartupScript(this.Page.GetType(), "",
            "<script language=javascript>window.opener=null;window.open('','_self');window.close();</script>");
        }

        /// <summary>
        /// 说明：通过用户卡号进行登录
        /// </summary>

        protected void cardlogin_Click(object sender, EventArgs e)
        {
            bllUserManage buser = new bllUserManage();

            //取得卡号
            string usercard = cardnumber.Text;
            // Only an exactly empty card number stops silently; whitespace is not trimmed and goes
            // on to the lookup.
            if (usercard == "")
                return;
            //查询系统用户是否存在
            DataTable dt = buser.FindUserByUsercard(usercard);
            // No password is checked on this path, so a matching card number alone signs the user
            // in.
            if (dt == null || dt.Rows.Count == 0)
            {
                Response.Write("<script>alert('该用户不存在!')</script>");
                return;
            }
            else
            {
                //表示用户已成功登录！
                string userid = dt.Rows[0]["USER_ID"].ToString();
                string usernum = dt.Rows[0]["USER_NUM"].ToString();
                string username = dt.Rows[0]["USER_NAME"].ToString();
                string deptid = dt.Rows[0]["DEPT_ID"].ToString();

                HttpCookie usercookie = new HttpCookie("userinfo");
                usercookie.Values["userid"] = HttpUtility.UrlEncode(userid);
                usercookie.Values["usernum"] = HttpUtility.UrlEncode(usernum);
                usercookie.Values["username"] = HttpUtility.UrlEncode(username);
                // Unlike the account login, this cookie also carries the department id.
                usercookie.Values["deptid"] = HttpUtility.UrlEncode(deptid);

                Response.AppendCookie(usercookie);
                setCookie(userid, userid + "|" + usernum + "|" + dt.Rows[0]["USER_ACCOUNT"] + "|" + username);

                //记录用户登录的时间
                buser.UpdateUserState(dt.Rows[0]["USER_ID"].ToString(), 1);

                // Here the state is updated before the redirect, the reverse of the order in
                // login_Click.
                Response.Redirect("Bglogin.aspx", false);
            }


        }

        /// <summary>
        /// 设置身份验证cookie（24小时过期），
        /// 并记录登陆日志
        /// </summary>
        /// <param name="cookieNmae"></param>
        /// <param name="userData"></param>
        protected void setCookie(string cookieNmae, string userData)
        {
            // The standard non-persistent forms cookie is built for the given name and decrypted
            // so that its name, issue date and persistence flag can be reused.
            HttpCookie authcookie = FormsAuthentication.GetAuthCookie(cookieNmae, false);
            FormsAuthenticationTicket oldTicket = FormsAuthentication.Decrypt(authcookie.Value);
            // The replacement ticket expires 24 hours after now and embeds userData, where the
            // default ticket carries no user data.
            FormsAuthenticationTicket newticket = new FormsAuthenticationTicket
                    (1, oldTicket.Name, oldTicket.IssueDate,
                    //绝对过期时间24小时
                        DateTime.Now.AddHours(24), oldTicket.IsPersistent,
                            userData, FormsAuthentication.FormsCookiePath);
            // The re-encrypted ticket replaces the cookie value before the cookie is added to the
            // response.
            authcookie.Value = FormsAuthentication.Encrypt(newticket);
            this.Context.Response.Cookies.Add(authcookie);
            //写登陆日志记录
            WELVALIA_LOG log = new WELVALIA_LOG();
            // Each call saves one log entry of type 201, with the ticket name, here the user id,
            // as LOG_USERID.
            log.LOG_TYPE = 201;
            log.LOG_CONTENT = "用户登陆";
            log.LOG_APP = "WELVALIA";
            log.LOG_PAGE = "Login.aspx";
            log.LOG_USERID = cookieNmae;
            bllLog.SaveLog(log);
        }
    }
}
