/*
 * Exercises the signed-in frames and portal screens over HTTP. Each scenario seeds its own rows
 * directly in the database, then checks both the returned HTML or direct-event JSON and the rows
 * left behind. NewUser, Unique and Count are internal so that other test classes can share them:
 * NewUser creates an enabled account that can sign in, Unique adds a random suffix so repeated
 * runs do not collide, and Count turns a scalar query into a long. Because every test creates its
 * own user and data, the tests do not depend on their order. The one exception is the admin
 * password, which is kept in the config file and is put back before the password test ends.
 */
using System;
using System.Linq;
using System.Net.Http;
using ALSAREL.Component.Data;
using ALSAREL.Component.Tools.DotNetEncrypt;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>Main frames, password, quick menu, portal and portlets.</summary>
    public class FrameTests
    {
        /// <summary>A new enabled user (password 123456); returns its USER_ID.</summary>
        internal static string NewUser(string account)
        {
            // The same GUID fills USER_ID and USER_NUM, so the number is unique as well.
            string id = Guid.NewGuid().ToString();
            // The password is stored as the 32-character MD5 of 123456, the form the password
            // tests read back; ENABLE=1 lets the account sign in.
            DbHelper.Execute("insert into WELVALIA_USERINFO (USER_ID, USER_PWD, USER_NUM, USER_ACCOUNT, USER_NAME, ENABLE) values (@id, @pwd, @id, @account, @account, 1)",
                new { id, pwd = Md5Helper.MD5("123456", 32), account });
            return id;
        }

        internal static string Unique(string prefix)
        {
            // Takes the first eight hex digits of a dashless GUID, upper-cased; for example,
            // prefix FR gives something like FR3A9C01BD.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        }

        internal static long Count(string sql, object param = null)
        {
            // Convert accepts whatever numeric type the provider returns for count(*) or a flag
            // column, and a null result becomes 0.
            return Convert.ToInt64(DbHelper.Scalar(sql, param));
        }

        [Fact]
        public void MainFrame_ShowsMenusSwitchesLanguageMarksNoticeReadAndLogsVisits()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string page = admin.Get("Frame/Default.aspx").Content.ReadAsStringAsync().Result;
            Assert.Contains("系统管理", page);
            Assert.Contains("Organiza.aspx?ID=SYS_ORG", page);
            // BuildLeftMenu returns the left panel markup under updates.pnlLeft for the given top
            // menu code and title.
            Assert.Contains("Organiza.aspx", (string)admin.DirectMethod("Frame/DefaultNew.aspx", "BuildLeftMenu", new object[] { "SYS", "系统管理" })["updates"]["pnlLeft"]);

            // The language choice carries over to this client's next page, so the accordion frame
            // must then show English menu names.
            Assert.True((bool)admin.DirectMethod("Frame/DefaultNew.aspx", "SetLanguage", new object[] { "en-US" })["result"]);
            Assert.Contains("Departments", admin.Get("Frame/DefaultAccordion.aspx").Content.ReadAsStringAsync().Result);

            // Unique content lets the count match only this call's row.
            string content = Unique("页面访问:");
            admin.DirectMethod("Frame/Default.aspx", "WriteLog", new object[] { "部门管理", "SYS_ORG", "admin", content });
            // The menu name and its ID are stored in LOG_APP as name(ID), e.g. the department menu
            // with SYS_ORG.
            Assert.Equal(1, Count("select count(*) from WELVALIA_LOG where LOG_TYPE=203 and LOG_APP='部门管理(SYS_ORG)' and LOG_CONTENT=@content", new { content }));

            string account = Unique("FR"), userId = NewUser(account), notice = Guid.NewGuid().ToString();
            DbHelper.Execute("insert into WELVALIA_NOTICE (NOTICE_ID, NOTICE_TITLE, CREATE_USERID, CREATE_DATE) values (@notice, '通知', 'admin', now())", new { notice });
            // P_ID reuses the notice ID so the read flag can be looked up by it below; READ_FLAG
            // starts at 0.
            DbHelper.Execute("insert into WELVALIA_NOTICE_USER (P_ID, NOTICE_ID, USER_ID, READ_FLAG) values (@notice, @notice, @userId, 0)", new { notice, userId });
            // The recipient marks the notice read, signed in as the new user, and READ_FLAG
            // becomes 1.
            SiteClient.SignedIn(account, "123456").DirectMethod("Frame/DefaultMain.aspx", "UpdateStatus", new object[] { notice });
            Assert.Equal(1, Count("select READ_FLAG from WELVALIA_NOTICE_USER where P_ID=@notice", new { notice }));
        }

        [Fact]
        public void ColleagueTreeAndPendingTasks_ListUsersAndCountTasks()
        {
            string account = Unique("FT");
            NewUser(account);
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            // The tree comes from current rows, so a user created a moment ago must already
            // appear.
            Assert.Contains(account, (string)admin.DirectMethod("Frame/Default.aspx", "RefreshUserTree", null)["result"]);
            string tree = admin.Get("Frame/DefaultTree.aspx").Content.ReadAsStringAsync().Result;
            Assert.Contains(account, tree);
            // The tree frame also renders the pending-task count text.
            Assert.Contains("个待办事项", tree);
        }

        [Fact]
        public void ChangeOwnPassword_UserAndAdminSaveTheNewMd5()
        {
            string account = Unique("FP"), userId = NewUser(account);
            SiteClient user = SiteClient.SignedIn(account, "123456");
            // The old password must match the stored hash before the new one is saved.
            JObject answer = user.DirectEvent("Frame/DefaultNew.aspx", "btnSavePassword.Click", new { OLD_PASSWORD = "123456", NEW_PASSWORD = "654321" });
            Assert.Contains("密码修改成功", SiteClient.Messages(answer));
            // USER_PWD now holds the MD5 of the new password, in the same 32-character form that
            // NewUser wrote.
            Assert.Equal(Md5Helper.MD5("654321", 32), DbHelper.Scalar("select USER_PWD from WELVALIA_USERINFO where USER_ID=@userId", new { userId }));

            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            // For admin the hash is written into the config file, not the user table; the next
            // lines restore admin123 so later tests can still sign in.
            admin.DirectEvent("Frame/DefaultTree.aspx", "btnSavePassword.Click", new { OLD_PASSWORD = "admin123", NEW_PASSWORD = "admin456" });
            Assert.Contains(Md5Helper.MD5("admin456", 32), System.IO.File.ReadAllText(SiteClient.ConfigFile));
            // Signing in with admin456 proves the change took effect; a different frame's button
            // is used to change it back.
            SiteClient.SignedIn("admin", "admin456").DirectEvent("Frame/Default.aspx", "btnSavePassword.Click", new { OLD_PASSWORD = "admin456", NEW_PASSWORD = "admin123" });
            Assert.Contains(Md5Helper.MD5("admin123", 32), System.IO.File.ReadAllText(SiteClient.ConfigFile));
        }

        [Fact]
        public void ChangeOwnPassword_WrongOldPasswordIsRefused()
        {
            string account = Unique("FW"), userId = NewUser(account);
            // The same refusal is checked for a database user and for the config-file admin.
            foreach (SiteClient client in new[] { SiteClient.SignedIn(account, "123456"), SiteClient.SignedIn("admin", "admin123") })
            {
                JObject answer = client.DirectEvent("Frame/DefaultAccordion.aspx", "btnSavePassword.Click", new { OLD_PASSWORD = "wrong", NEW_PASSWORD = "x" });
                // The refusal appears in the password window's status bar through updates, not as
                // a message.
                Assert.Contains("原密码不正确", (string)answer["updates"]["PasswordStatusBar"]);
            }
            // Neither stored password changed.
            Assert.Equal(Md5Helper.MD5("123456", 32), DbHelper.Scalar("select USER_PWD from WELVALIA_USERINFO where USER_ID=@userId", new { userId }));
            Assert.Contains(Md5Helper.MD5("admin123", 32), System.IO.File.ReadAllText(SiteClient.ConfigFile));
        }

        [Fact]
        public void SignOutFromFrame_ClearsTicketAndLogs202()
        {
            string account = Unique("FO"), userId = NewUser(account);
            SiteClient user = SiteClient.SignedIn(account, "123456");
            // btnLogout_Click is invoked as a direct method and answers with a redirect to Login.
            Assert.Contains("Login.aspx", (string)user.DirectMethod("Frame/DefaultMain.aspx", "btnLogout_Click", null)["redirect"]);
            Assert.Equal("/Frame/Login.aspx", user.Location("Frame/DefaultSwitch.aspx"));
            // Exactly one type 202 row for this user, keyed by USER_ID.
            Assert.Equal(1, Count("select count(*) from WELVALIA_LOG where LOG_TYPE=202 and LOG_USERID=@userId", new { userId }));
        }

        [Fact]
        public void QuickMenu_SelectorListsPermittedMenusAndSaveReplacesChoice()
        {
            string account = Unique("FQ"), userId = NewUser(account), role = Guid.NewGuid().ToString();
            // The role grants only SYS_ROLE and SYS_MENU, and SYS_ROLE is already a quick menu;
            // the role link inserts give no column list, so the values follow the tables' column
            // order.
            DbHelper.Execute("insert into WELVALIA_ROLE (ROLE_ID, ROLE_NAME) values (@role, 'r'); insert into WELVALIA_USER_ROLE values (@userId, @role); "
                + "insert into WELVALIA_ROLE_MENU values (@role, 'SYS_ROLE'), (@role, 'SYS_MENU'); insert into WELVALIA_QUICK_MENU (USER_ID, MENU_ID) values (@userId, 'SYS_ROLE')", new { userId, role });
            SiteClient user = SiteClient.SignedIn(account, "123456");
            // The selector window lists only permitted menus and pre-selects the saved choice.
            string selector = (string)user.DirectMethod("Frame/DefaultNew.aspx", "InitQuickMenuSelector", null)["updates"]["WinQuickMenu"];
            Assert.Contains("菜单管理", selector);
            Assert.Contains("<option value=\"SYS_ROLE\" selected=\"selected\">", selector);
            // SYS_ORG is not granted to the role, so its menu must be absent.
            Assert.DoesNotContain("部门管理", selector);

            JObject answer = user.DirectEvent("Frame/DefaultNew.aspx", "btnSaveQuickMenu.Click", new { ItemSelector1 = "SYS_MENU" });
            Assert.Contains("保存成功", SiteClient.Messages(answer));
            // group_concat over the user's rows equals just SYS_MENU, so the save replaced the
            // SYS_ROLE row rather than adding a second one.
            Assert.Equal("SYS_MENU", DbHelper.Scalar("select group_concat(MENU_ID) from WELVALIA_QUICK_MENU where USER_ID=@userId", new { userId }));
            // Quick-menu links are HTML-encoded, so the quote shows up as &#39;.
            Assert.Contains("onQuickMenuClick(&#39;SYS_MENU&#39;", user.Get("Frame/DefaultNew.aspx").Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void Portal_ConfigurePortletsAndShowThem()
        {
            string account = Unique("FL"), userId = NewUser(account);
            SiteClient user = SiteClient.SignedIn(account, "123456");
            // Opening the config page for a new user leaves a config row, whose P_ID is read next.
            Assert.Contains("Portal00", user.Get("Frame/PortalConfig.aspx").Content.ReadAsStringAsync().Result);
            string config = (string)DbHelper.Scalar("select P_ID from WELVALIA_PORTAL_CONFIG where USER_ID=@userId", new { userId });

            // ID 10 ends up as COLUMN_NO 1 and SEQ_NO 0 in the query below; PID is the user's
            // config, also posted as hidden fields.
            string path = "Frame/PortalConfigDetail.aspx?ID=10&PID=" + config;
            // hdnJson carries the fields; PORTAL_CONTENT 3 is rendered on the portal as the Stock
            // page, as the following assertion shows.
            JObject answer = user.DirectEvent(path, "btnSave.Click", new { hdnID = "10", hdnPID = config, hdnJson = "{\"PORTAL_TITLE\":\"库存\",\"HEIGHT\":\"250\",\"PORTAL_CONTENT\":\"3\"}" });
            Assert.Contains("保存成功", SiteClient.Messages(answer));
            string portlet = (string)DbHelper.Scalar("select P_ID from WELVALIA_PORTAL where USER_ID=@userId and COLUMN_NO=1 and SEQ_NO=0 and PORTAL_CONTENT=3", new { userId });
            Assert.Contains("PortalContent/Stock.aspx", user.Get("Frame/Portal.aspx").Content.ReadAsStringAsync().Result);

            // Previewing with layout 0.5:0.5 also saves that layout to the config row.
            user.DirectMethod("Frame/PortalConfig.aspx", "InitPreview", new object[] { "1" }, new { hdnID = config, sbxColumn = "0.5:0.5" });
            Assert.Equal("0.5:0.5", DbHelper.Scalar("select PORTAL_COLUMN from WELVALIA_PORTAL_CONFIG where P_ID=@config", new { config }));
            // Delete answers true, and the portlet is then gone from the portal.
            Assert.True((bool)user.DirectMethod("Frame/PortalConfig.aspx", "Delete", new object[] { portlet })["result"]);
            Assert.DoesNotContain("PortalContent/Stock.aspx", user.Get("Frame/Portal.aspx").Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void NewsPortlet_ListsReceivedNoticesAndDeletesThem()
        {
            string account = Unique("FN"), userId = NewUser(account), notice = Guid.NewGuid().ToString(), title = Unique("通知");
            DbHelper.Execute("insert into WELVALIA_NOTICE (NOTICE_ID, NOTICE_TITLE, CREATE_USERID, CREATE_DATE) values (@notice, @title, 'admin', now())", new { notice, title });
            DbHelper.Execute("insert into WELVALIA_NOTICE_USER (P_ID, NOTICE_ID, USER_ID, READ_FLAG) values (@notice, @notice, @userId, 0)", new { notice, userId });
            SiteClient user = SiteClient.SignedIn(account, "123456");
            // The store read returns its rows under data, and they must include the title.
            Assert.Contains(title, user.DirectEvent("Frame/PortalContent/News.aspx", "NoticeStoreHeadColumn.Read")["data"].ToString());
            // DeleteNotice takes a JSON array of selected rows; afterwards this user's NOTICE_USER
            // row is gone.
            user.DirectMethod("Frame/PortalContent/News.aspx", "DeleteNotice", new object[] { "[{\"NOTICE_ID\":\"" + notice + "\"}]" });
            Assert.Equal(0, Count("select count(*) from WELVALIA_NOTICE_USER where P_ID=@notice", new { notice }));
        }

        [Fact]
        public void Agenda_AddEditAndDeleteEvents()
        {
            string account = Unique("FC"), userId = NewUser(account);
            SiteClient user = SiteClient.SignedIn(account, "123456");
            const string page = "SiteManagement/WorkCalendar/MyCalendar.aspx";
            // DayClick sends the clicked date as an extra parameter, and the edit window it
            // returns is prefilled with it.
            Assert.Contains("2026-12-20", (string)user.DirectEvent(page, "CalendarPanel1.DayClick", null, new { date = "2026-12-20" })["updates"]["winContent"]);
            // An empty P_ID makes this an insert; with cbxAllDay false the times are kept, giving
            // START_TIME 09:00:00 as queried next.
            user.DirectEvent(page, "btnSaveEvent.Click", new { hdnJson = "{\"P_ID\":\"\",\"TITLE\":\"周会\",\"START_DATE\":\"2026-12-20\",\"END_DATE\":\"2026-12-20\",\"COLOR_ID\":1}", cbxAllDay = "false", tfStart = "09:00", tfEnd = "10:00" });
            string pid = (string)DbHelper.Scalar("select P_ID from WELVALIA_USER_CALENDAR where USER_ID=@userId and IS_ALLDAY=0 and START_TIME='09:00:00'", new { userId });
            Assert.Contains("周会", user.DirectEvent(page, "MyData.Read")["updates"]["CalendarPanel1"].ToString());

            // 修改：非全天的日程打开时“全天”不勾选
            JObject edit = user.DirectEvent(page, "CalendarPanel1.EventClick", null, new { id = 1, title = "周会", start = "2026-12-20 09:00:00", end = "2026-12-20 10:00:00", notes = "", color = "1", allDay = 0, pid });
            // Splitting at cbxAllDay_input and stopping at the next '>' isolates that input's own
            // tag, so a checked attribute elsewhere in the window does not count.
            Assert.DoesNotContain("checked", ((string)edit["updates"]["winContent"]).Split(new[] { "cbxAllDay_input" }, StringSplitOptions.None)[1].Split('>')[0]);
            Assert.Contains("value=\"09:00\"", (string)edit["updates"]["winContent"]);
            // The saved color 1 comes back selected in the color list.
            Assert.Contains("<option value=\"1\" selected=\"selected\">", (string)edit["updates"]["winContent"]);

            user.DirectEvent(page, "btnDeleteEvent.Click", new { hdnJson = "{\"P_ID\":\"" + pid + "\"}" });
            Assert.Equal(0, Count("select count(*) from WELVALIA_USER_CALENDAR where P_ID=@pid", new { pid }));

            // The portal calendar saves with no P_ID field and as all-day, attributed to the
            // signed-in user.
            JObject answer = user.DirectEvent("Frame/PortalContent/Calendar.aspx", "btnSaveEvent.Click", new { hdnJson = "{\"TITLE\":\"门户日程\",\"START_DATE\":\"2026-12-21\",\"END_DATE\":\"2026-12-21\"}", cbxAllDay = "true" });
            Assert.Contains("保存成功", SiteClient.Messages(answer));
            // Exactly one all-day row, because the earlier event was timed and has been deleted.
            Assert.Equal(1, Count("select count(*) from WELVALIA_USER_CALENDAR where USER_ID=@userId and IS_ALLDAY=1", new { userId }));
        }

        [Fact]
        public void StockPortlet_FiltersInventoryAndExportsXls()
        {
            string code = Unique("C"), store = Unique("W");
            DbHelper.Execute("insert into WMS_WAREHOUSE (WAREHOUSE_ID, WAREHOUSE_NAME) values (@store, @store)", new { store });
            // A new warehouse and an inventory row of amount 12, both with unique codes, so the
            // filter below matches exactly one row.
            DbHelper.Execute("insert into WMS_INVENTORY (P_ID, MATERIAL_ID, MATERIAL_CODE, MATERIAL_NAME, WAREHOUSE_ID, AMOUNT) values (@code, @code, @code, '螺栓', @store, 12)", new { code, store });
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            const string page = "Frame/PortalContent/Stock.aspx";
            // materid and ComboBox1 filter by material code and warehouse; the result columns are
            // keyed by the Chinese captions used below.
            JArray rows = (JArray)admin.DirectEvent(page, "dqkcStore.Read", new { materid = code, ComboBox1 = store })["data"];
            Assert.Equal(12m, (decimal)rows.Single()["库存量"]);
            Assert.Contains(store, admin.DirectEvent(page, "deptinfo.Read")["data"].ToString());
            // The text after the second occurrence of ComboBox1_input must contain the new
            // warehouse.
            Assert.Contains(store, admin.Get(page).Content.ReadAsStringAsync().Result.Split(new[] { "ComboBox1_input" }, StringSplitOptions.None)[2]);

            // A plain HttpClient shares the admin's cookie container and posts the export event as
            // an ordinary form, so the file body can be read raw instead of parsed as JSON.
            HttpResponseMessage xls = new HttpClient(new HttpClientHandler { CookieContainer = admin.Cookies }) { BaseAddress = new Uri(SiteClient.Url) }
                .PostAsync(page, new FormUrlEncodedContent(new[] { new System.Collections.Generic.KeyValuePair<string, string>("__DirectEvent", "btnExcel.Click"),
                    new System.Collections.Generic.KeyValuePair<string, string>("materid", code) })).Result;
            Assert.Contains(".xls", xls.Content.Headers.ContentDisposition.ToString());
            // Only the first four bytes of the body are compared with a fixed header.
            Assert.Equal(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, xls.Content.ReadAsByteArrayAsync().Result.Take(4).ToArray());
        }
    }
}
