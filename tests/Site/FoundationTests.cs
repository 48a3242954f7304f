/*
 * Drives the site's entry flow end to end through SiteClient: first-run registration, sign-in for
 * the admin and for a database user, the MenuType layout switch, sign-out, the page error handler
 * and the shared PageBase helpers. Most tests check both the page's answer (a Location redirect or
 * the direct-event JSON's redirect field) and the side effect left in the database or the config
 * file. Log checks take a database timestamp first so that only rows written during the test are
 * counted.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Security;
using System.Security.Principal;
using ALSAREL.Component.Data;
using ALSAREL.Core.Bussiness;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>Registration, sign-in, layout switch, sign-out and the shared page services.</summary>
    public class FoundationTests
    {
        [Fact]
        public void RegisterServer_UnregisteredPagesGoToWebRegistUntilTheCodeIsSaved()
        {
            // Overwrites the live config with the shipped default, after which DefaultSwitch sends
            // visitors to WebRegist; this also discards anything other tests saved to the config
            // file, such as an admin password change.
            File.Copy(Path.Combine(SiteClient.Root, "App_Code", "Config.default.xml"), SiteClient.ConfigFile, true);
            SiteClient user = new SiteClient();
            Assert.Equal("/Frame/WebRegist.aspx", user.Location("Frame/DefaultSwitch.aspx"));

            // The next page comes back in the answer's redirect field, not as an HTTP redirect.
            JObject answer = user.DirectEvent("Frame/WebRegist.aspx", "btnRegist.Click");

            Assert.Equal("DefaultSwitch.aspx", (string)answer["redirect"]);
            Assert.Contains("RegistrationCode", File.ReadAllText(SiteClient.ConfigFile));
            // Once the code is saved, anonymous visitors reach Login instead of WebRegist.
            Assert.Equal("/Frame/Login.aspx", user.Location("Frame/DefaultSwitch.aspx"));
        }

        [Fact]
        public void SignIn_AdminAndDatabaseUserGetTicketLogRowAndState()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            Assert.Equal("/Frame/DefaultAccordion.aspx", admin.Location("Frame/DefaultSwitch.aspx"));

            SiteClient user = new SiteClient();
            // Database time rather than the local clock bounds the log query below, so clock drift
            // between the two machines cannot hide or add rows.
            DateTime before = (DateTime)DbHelper.Scalar("select now()");
            // cbxRemember is sent so the site sets USER_COOKIE, whose value is read below as a
            // query-string style list of pairs.
            JObject answer = user.DirectEvent("Frame/Login.aspx", "btnSubmit.Click", new { txtUserName = "zhangsan", txtPassword = "123456", cbxRemember = "true" });
            Assert.Equal("DefaultSwitch.aspx", (string)answer["redirect"]);
            // ToUpper keeps the check independent of the case in which the cookie stores the typed
            // account.
            Assert.Equal("ZHANGSAN", HttpUtility.ParseQueryString(user.Cookies.GetCookies(new Uri(SiteClient.Url))["USER_COOKIE"].Value)["UserName"].ToUpper());
            string id = (string)DbHelper.Scalar("select USER_ID from WELVALIA_USERINFO where USER_ACCOUNT='ZHANGSAN'");
            // The newest type 201 log row written since 'before' must carry the user's USER_ID,
            // not the account name.
            Assert.Equal(id, DbHelper.Scalar("select LOG_USERID from WELVALIA_LOG where LOG_TYPE=201 and LOG_DATE>=@before order by LOG_ID desc limit 1", new { before }));
            Assert.Equal(1, Convert.ToInt32(DbHelper.Scalar("select STATE from WELVALIA_USERINFO where USER_ID=@id", new { id })));
            Assert.Equal("/Frame/DefaultAccordion.aspx", user.Location("Frame/DefaultSwitch.aspx"));
        }

        [Theory]
        [InlineData("admin", "wrong", "管理员密码错误！")]
        [InlineData("ZHANGSAN", "wrong", "用户密码错误！")]
        [InlineData("NOBODY", "123456", "用户名不存在！")]
        public void SignIn_WrongAccountOrPasswordIsRefused(string account, string password, string message)
        {
            // Run first because the registration test can leave the config at its default, which
            // would send this client to WebRegist instead.
            SiteClient.EnsureRegistered();
            SiteClient user = new SiteClient();
            JObject answer = user.DirectEvent("Frame/Login.aspx", "btnSubmit.Click", new { txtUserName = account, txtPassword = password });
            // A refused sign-in has no redirect field; the reason arrives as a message.
            Assert.Null(answer["redirect"]);
            Assert.Contains(message, SiteClient.Messages(answer));
            Assert.Equal("/Frame/Login.aspx", user.Location("Frame/DefaultSwitch.aspx"));
        }

        [Theory]
        [InlineData("1", "/Frame/DefaultTree.aspx")]
        [InlineData("2", "/Frame/Default.aspx")]
        [InlineData("3", "/Frame/DefaultNew.aspx")]
        [InlineData("9", "/Frame/DefaultAccordion.aspx")]
        public void LayoutSwitch_FollowsMenuTypeCookie(string menuType, string frame)
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            // Added on top of the sign-in cookies; 1, 2 and 3 each pick their own frame, and 9
            // falls to the accordion frame.
            admin.Cookies.Add(new Uri(SiteClient.Url), new Cookie("MenuType", menuType));
            Assert.Equal(frame, admin.Location("Frame/DefaultSwitch.aspx"));
        }

        [Fact]
        public void SignOutPage_Opens()
        {
            // A fresh client with no session still gets 200 from the sign-out page.
            Assert.Equal(HttpStatusCode.OK, new SiteClient().Get("Frame/SignOut.aspx").StatusCode);
        }

        [Fact]
        public void PageError_IsLoggedAs303AndTransferredToErrorPage()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            DateTime before = (DateTime)DbHelper.Scalar("select now()");
            // A direct-method name the page lacks fails inside the page; only the body text is
            // checked, not the status code.
            HttpResponseMessage r = admin.Raw("Frame/Home.aspx", new { __DirectMethod = "NoSuchMethod" });
            Assert.Contains("系统错误", r.Content.ReadAsStringAsync().Result);
            // Exactly one type 303 row naming the missing method, so the failure is logged once.
            Assert.Equal(1L, Convert.ToInt64(DbHelper.Scalar("select count(*) from WELVALIA_LOG where LOG_TYPE=303 and LOG_USERID='admin' and LOG_CONTENT like '%NoSuchMethod%' and LOG_DATE>=@before", new { before })));
        }

        [Fact]
        public void Grant_IsJudgedAgainstThisMachineAndAWrongOneAsksToRegisterAgain()
        {
            bllUserManage users = new bllUserManage();
            // SaveGrant returns an affected-row count; a grant code for another machine makes
            // Getauthorization ask for registration again.
            Assert.True(users.SaveGrant("NOT-THIS-MACHINE") > 0);
            try
            {
                Assert.Contains("重新", users.Getauthorization());
            }
            finally
            {
                // The stray GRANT_CODE row is removed even when the assertion throws, so it cannot
                // leak into later tests.
                DbHelper.Execute("delete from WELVALIA_PARAMETER where PARA_NAME='GRANT_CODE'");
            }
        }

        [Fact]
        public void LoginUserInfo_ReadsTicketFieldsByPosition()
        {
            // PageBase reads the ticket through HttpContext.Current, so an in-process context is
            // built from a bare request and a response writing to a StringWriter.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            // UserData holds pipe-separated fields in a fixed order (ID, number, account, display
            // name); LoginUserInfo reads them by position, so reordering them swaps the
            // properties.
            FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, "u1", DateTime.Now, DateTime.Now.AddHours(1), false, "u1|1001|ZHANGSAN|张三");
            HttpContext.Current.User = new GenericPrincipal(new FormsIdentity(ticket), new string[0]);

            ALSAREL.Site.PageBase.LoginUserInfo info = new ALSAREL.Site.PageBase.LoginUserInfo();
            Assert.Equal(new[] { "u1", "1001", "ZHANGSAN", "张三" }, new[] { info.UserID, info.UserNum, info.UserAccount, info.UserName });

            // 1200 characters go in and exactly 1000 are stored, showing that WriteLog cuts the
            // content at 1000.
            ALSAREL.Site.PageBase.WriteLog("WELVALIA", "Test.aspx", 102, new string('x', 1200));
            Assert.Equal(1000, Convert.ToInt32(DbHelper.Scalar("select length(LOG_CONTENT) from WELVALIA_LOG where LOG_USERID='u1' order by LOG_ID desc limit 1")));
            DbHelper.Execute("delete from WELVALIA_LOG where LOG_USERID='u1'");
        }
    }
}
