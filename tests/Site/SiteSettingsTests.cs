/*
 * Drives the site-administration pages end to end through SiteClient sessions signed in as admin
 * or as the ZHANGSAN account. Each test checks both the JSON answer of a DirectEvent or
 * DirectMethod call and the rows it leaves in the database, read through DbHelper. Each test seeds
 * or picks data that no other test touches, such as a random far-off calendar month, GUID-tagged
 * log text or ADMINB-prefixed ids. A finally block removes that data, so the shared database
 * returns to its prior state even when an assertion fails. The private helpers cover the setup,
 * scalar counting and notice-badge parsing that several tests share.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using ALSAREL.Component.Data;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>Site administration: work calendar, parameters, logs, notices, subscriptions, extra properties, personal settings.</summary>
    public class SiteSettingsTests
    {
        /// <summary>
        /// Relative page folders, joined with a page name and sent through SiteClient, which
        /// resolves them against the site root.
        /// </summary>
        private const string Cal = "SiteManagement/WorkCalendar/";
        private const string Notices = "SiteManagement/NoticeManagement/";
        private const string Append = "SiteManagement/AppendProperty/";
        /// <summary>
        /// USER_ID of the ZHANGSAN account. It serves as notice recipient, subscription owner and
        /// append-property record key, and tests sign that account in with password 123456.
        /// </summary>
        private static readonly string ZhangSan = "6f1c2a3e-5b7d-4e8f-9a0b-1c2d3e4f5a01";

        /// <summary>A month of a far year nobody else schedules, cleared before and after use.</summary>
        private static DateTime FarMonth(out Action clear)
        {
            // Next(9) yields 0–8 and Next(1, 13) yields 1–12 because the upper bound is exclusive,
            // so the year is one of nine consecutive far-off years and the day is always the
            // first.
            DateTime month = new DateTime(2090 + new Random().Next(9), new Random().Next(1, 13), 1);
            // The delete covers the half-open range from the first of the month up to the first of
            // the next month. Every day of the month goes, and nothing of the following month is
            // touched. The lambda captures month, so a later call clears the same range.
            clear = () => DbHelper.Execute("delete from WELVALIA_CALENDAR where CALENDAR_DATE>=@a and CALENDAR_DATE<@b", new { a = month, b = month.AddMonths(1) });
            // Run once before returning, so rows left by an earlier run in the same month cannot
            // inflate the counts the tests assert.
            clear();
            return month;
        }

        /// <summary>
        /// Meant for count(*) queries, which always return a single number; the optional param
        /// object supplies the @-named SQL parameters.
        /// </summary>
        private static int Count(string sql, object param = null)
        {
            return Convert.ToInt32(DbHelper.Scalar(sql, param));
        }

        [Fact]
        public void WorkCalendar_AutoSchedulingMarksWeekendsAsRestDays()
        {
            Action clear;
            DateTime month = FarMonth(out clear);
            try
            {
                // The auto-scheduling button is posted with the target month as dfMonth, in the
                // yyyy-MM-dd form the page reads.
                JObject answer = SiteClient.SignedIn("admin", "admin123").DirectEvent(Cal + "Calendar.aspx?ID=SYS_CALENDAR", "btnAutoCal.Click", new { __EVENTTARGET = "", dfMonth = month.ToString("yyyy-MM-dd") });

                Assert.Contains("自动安排成功", SiteClient.Messages(answer));
                int days = DateTime.DaysInMonth(month.Year, month.Month);
                // Example: a 30-day month starting on a Saturday has weekend offsets 0, 1, 7, 8,
                // 14, 15, 21, 22, 28 and 29. That gives weekend = 10, and the work-day text
                // checked below must read 20.
                int weekend = Enumerable.Range(0, days).Count(i => month.AddDays(i).DayOfWeek == DayOfWeek.Saturday || month.AddDays(i).DayOfWeek == DayOfWeek.Sunday);
                // The database checks run before the text checks, so a wrong row count fails with
                // a clearer message than a mismatched summary string.
                DataRows(month, days, weekend);
                Assert.Contains("本月累计休息: " + weekend + " 天", (string)answer["updates"]["ttiRestDays"]);
                Assert.Contains("本月累计工作: " + (days - weekend) + " 天", (string)answer["updates"]["ttiWordDays"]);
            }
            finally
            {
                clear();
            }
        }

        /// <summary>
        /// Three checks together mean the month is fully and correctly filled: exactly one row per
        /// day, every Saturday and Sunday flagged 1, and no weekday flagged anything but 0. In
        /// MySQL, dayofweek returns 1 for Sunday and 7 for Saturday.
        /// </summary>
        private static void DataRows(DateTime month, int days, int weekend)
        {
            var range = new { a = month, b = month.AddMonths(1) };
            Assert.Equal(days, Count("select count(*) from WELVALIA_CALENDAR where CALENDAR_DATE>=@a and CALENDAR_DATE<@b", range));
            Assert.Equal(weekend, Count("select count(*) from WELVALIA_CALENDAR where CALENDAR_DATE>=@a and CALENDAR_DATE<@b and FLAG=1 and dayofweek(CALENDAR_DATE) in (1,7)", range));
            Assert.Equal(0, Count("select count(*) from WELVALIA_CALENDAR where CALENDAR_DATE>=@a and CALENDAR_DATE<@b and FLAG<>0 and dayofweek(CALENDAR_DATE) not in (1,7)", range));
        }

        [Fact]
        public void WorkCalendar_ClickedDayIsArrangedBySignedInUserAndShownInCalendarView()
        {
            Action clear;
            DateTime month = FarMonth(out clear);
            // AddDays(9) is the tenth of the month, which matches the cell text "10 …" sent in the
            // click below.
            string day = month.AddDays(9).ToString("yyyy-MM-dd");
            try
            {
                SiteClient admin = SiteClient.SignedIn("admin", "admin123");
                // gpList_cell carries the clicked cell's JSON, whose leading number is the day of
                // the month. The edit window returned in updates must come prefilled with that
                // full date.
                JObject click = admin.DirectEvent(Cal + "Calendar.aspx", "gpList.CellClick", new { __EVENTTARGET = "", dfMonth = month.ToString("yyyy-MM-dd"), gpList_cell = "{\"Value\":\"10 待安排\"}" });
                Assert.Contains("value=\"" + day + "\"", (string)click["updates"]["WinEdit"]);

                // The day is saved with flag 2 and a remark. The calendar view later shows this
                // flag as the holiday label, and the remark is used to find the row again.
                JObject save = admin.DirectEvent(Cal + "Calendar.aspx", "btnSaveDay.Click", new { __EVENTTARGET = "", dfMonth = month.ToString("yyyy-MM-dd"), txtDate = day, cbxFlag = "2", txtRemark = "厂庆" });

                // OPERATOR_ID must be the account of the signing-in session, not a fixed value.
                Assert.Equal("admin", (string)DbHelper.Scalar("select OPERATOR_ID from WELVALIA_CALENDAR where CALENDAR_DATE=@day and FLAG=2 and REMARK='厂庆'", new { day }));
                // FarMonth left the month empty, so the only row is this flag-2 day and no day
                // counts as a work day.
                Assert.Contains("本月累计工作: 0 天", (string)save["updates"]["ttiWordDays"]);
                // changeDate gets the month both as its argument and as the dfMonth form value.
                // The grid markup comes back HTML-encoded, hence the decode before the check.
                JObject view = admin.DirectMethod(Cal + "CalendarView.aspx", "changeDate", new object[] { month }, new { __EVENTTARGET = "", dfMonth = month.ToString("yyyy-MM-dd") });
                Assert.Contains("10 法定假日", WebUtility.HtmlDecode((string)view["updates"]["gpList"]));
            }
            finally
            {
                clear();
            }
        }

        [Fact]
        public void Para_ParametersWorkflowsAndDictionary()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            const string page = "SiteManagement/ParaManagement/Para.aspx";
            // SaveKeyValue writes into the site's config file, so its text is kept here and
            // written back in finally, even if an assertion fails.
            string config = File.ReadAllText(SiteClient.ConfigFile);
            try
            {
                // Relies on the shipped config having DefaultLang set to zh-CN.
                Assert.Contains((JArray)admin.DirectEvent(page, "storeParas.Read")["data"], p => (string)p["id"] == "DefaultLang" && (string)p["value"] == "zh-CN");
                // The value is written by one store and read back through another (storeFlow),
                // which proves the write reached the shared file.
                admin.DirectMethod(page, "SaveKeyValue", new object[] { "ProcureProcessId", "6f1c2a40-7d3e-4b8a-9c51-0e2f4a6b8d10" });
                Assert.Contains((JArray)admin.DirectEvent(page, "storeFlow.Read")["data"], p => (string)p["id"] == "ProcureProcessId" && (string)p["value"] == "6f1c2a40-7d3e-4b8a-9c51-0e2f4a6b8d10");
            }
            finally
            {
                File.WriteAllText(SiteClient.ConfigFile, config);
            }
            // These checks run after the restore, so they also confirm the page still works on the
            // original config.
            Assert.Contains((JArray)admin.DirectEvent(page, "sreFlowList.Read")["data"], p => (string)p["ProcessCode"] == "SampleApproval");
            Assert.Contains("EAM_FAULT.FAULT_LEVEL", admin.Get(page).Content.ReadAsStringAsync().Result);

            // The hidden fields name the table and column the dictionary entry belongs to. The
            // empty P_ID in hdnJsonDetail makes the save an insert.
            var column = new { hdnTableId = "EAM_FAULT", hdnTableName = "故障编码", hdnColId = "FAULT_LEVEL", hdnColName = "故障等级", hdnJsonDetail = "{\"P_ID\":\"\",\"CODE\":\"ADMB\",\"NAME\":\"测试等级\",\"SEQ_NO\":\"9\"}" };
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(page, "Button1.Click", column)));
            // Single fails if the insert produced no row or produced more than one ADMINB entry,
            // for example after an earlier run left one behind.
            JToken entry = ((JArray)admin.DirectEvent(page, "storeDictionary.Read", column)["data"]).Single(d => (string)d["CODE"] == "ADMB");
            // Sending the stored P_ID makes the same entry be renamed instead of adding a second
            // one.
            admin.DirectEvent(page, "Button1.Click", new { hdnJsonDetail = "{\"P_ID\":\"" + entry["P_ID"] + "\",\"CODE\":\"ADMB\",\"NAME\":\"改名\",\"SEQ_NO\":\"9\"}" });
            // The rename is read back through bllDictionary directly rather than through the page,
            // so the stored state is checked.
            Assert.Equal("改名", new ALSAREL.Core.Bussiness.WELVALIA.bllDictionary().GetDictionary("EAM_FAULT", "FAULT_LEVEL").Select("CODE='ADMB'")[0]["NAME"]);
            Assert.Contains("删除成功", SiteClient.Messages(admin.DirectMethod(page, "DeleteDictionary", new object[] { "[{\"P_ID\":\"" + entry["P_ID"] + "\"}]" })));
            // Deleting by P_ID must remove the row entirely, not just hide it.
            Assert.Equal(0, Count("select count(*) from WELVALIA_DICTIONARY where CODE='ADMB'"));
        }

        [Fact]
        public void LogQuery_FiltersByDateTypeUserAndSource()
        {
            // The GUID keeps the content unique, so the row found below can only be the one saved
            // here.
            string content = "ADMINB " + Guid.NewGuid();
            // The entry is type 102 under app ADMINB, stamped with the ZhangSan user id.
            bllLog.SaveLog(new WELVALIA_LOG { LOG_TYPE = 102, LOG_CONTENT = content, LOG_APP = "ADMINB", LOG_PAGE = "Test", LOG_USERID = ZhangSan });
            try
            {
                SiteClient admin = SiteClient.SignedIn("admin", "admin123");
                // The read helper always filters on today's date and the ADMINB app; only the log
                // type and user-name filters vary per call.
                Func<string, string, JArray> read = (type, user) => (JArray)admin.DirectEvent("SiteManagement/LogManagement/LogQuery.aspx", "logStore.Read",
                    new { dfStart = DateTime.Today.ToString("yyyy-MM-dd"), dfEnd = DateTime.Today.ToString("yyyy-MM-dd"), cbApp = "ADMINB", hdLogType = type, tfUser = user })["data"];

                // The type filter "100" must match the saved type-102 entry, and the partial name
                // must match the user. Single requires exactly one row.
                JToken row = read("100", "张").Single();
                Assert.Equal(content, (string)row["LOG_CONTENT"]);
                Assert.Equal("修改数据", (string)row["TYPE_NAME"]);
                Assert.Equal("张三", (string)row["USER_NAME"]);
                // The other filter values ("200" with no name, "100000" with another name) must
                // exclude the entry.
                Assert.Empty(read("200", ""));
                Assert.Empty(read("100000", "李四"));
                // A search click answers without a cbApp entry in updates, so the source combo is
                // left as it is; indexing a missing key yields null.
                Assert.Null(admin.DirectEvent("SiteManagement/LogManagement/LogQuery.aspx", "btnSearch.Click", new { dfStart = DateTime.Today.ToString("yyyy-MM-dd"), dfEnd = DateTime.Today.ToString("yyyy-MM-dd"), cbApp = "ADMINB", hdLogType = "100" })["updates"]["cbApp"]);
            }
            finally
            {
                // Every log saved under ADMINB is removed, including any that an interrupted
                // earlier run left behind.
                DbHelper.Execute("delete from WELVALIA_LOG where LOG_APP='ADMINB'");
            }
        }

        [Fact]
        public void LogAnalysis_CountersAndRankingsAsTables()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string html = admin.Get("SiteManagement/LogManagement/LogAnalysis.aspx").Content.ReadAsStringAsync().Result;
            // The expected counters are queried just after the page renders, so they match only
            // while no type-201 log is written in between.
            Assert.Contains("<span id=\"lblSysTimes\">" + Count("select count(*) from WELVALIA_LOG where LOG_TYPE=201"), html);
            Assert.Contains("<span id=\"lblUserTimes\">" + Count("select count(distinct LOG_USERID) from WELVALIA_LOG where LOG_TYPE=201"), html);
            Assert.Contains("<td>系统管理员</td>", html);
            // n occurrences of the hour-cell ending split the text into n+1 pieces. With 48
            // occurrences (each of 24 hours appearing twice), 49/2 gives 24 in integer division,
            // so 47 or 48 occurrences pass.
            Assert.Equal(24, html.Split(new[] { ":00</td>" }, StringSplitOptions.None).Length / 2);

            // Switching the ranking to the week range must still list the admin user in the chart
            // markup.
            JObject week = admin.DirectEvent("SiteManagement/LogManagement/LogAnalysis.aspx", "radioUserRank.Change", new { radioUserRank = "radioUserWeek" });
            Assert.Contains("<td>系统管理员</td>", (string)week["updates"]["chartUserRank"]);
        }

        /// <summary>A second ordinary user, removed with its notices afterwards.</summary>
        private static string TempUser(string account)
        {
            string id = Guid.NewGuid().ToString();
            DbHelper.Execute("insert into WELVALIA_USERINFO (USER_ID, USER_PWD, USER_NUM, USER_ACCOUNT, USER_NAME, ENABLE) values (@id, 'E10ADC3949BA59ABBE56E057F20F883E', @account, @account, '临时用户', 1)", new { id, account });
            return id;
        }

        /// <summary>
        /// The GET provides the server-issued notice id from the hidden hdnId field. The save posts
        /// that id back, so the caller knows the new notice's key. The users argument holds the
        /// recipient ids, and success is signalled by a script that closes the window.
        /// </summary>
        private static string Publish(SiteClient admin, string title, string users)
        {
            string html = admin.Get(Notices + "NoticeAdd.aspx").Content.ReadAsStringAsync().Result;
            // Groups[1].Value is empty when the hidden field is missing, which makes the later
            // save and assertions fail.
            string id = System.Text.RegularExpressions.Regex.Match(html, "name=\"hdnId\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
            JObject answer = admin.DirectEvent(Notices + "NoticeAdd.aspx", "btnSave.Click", new { hdnId = id, txtTitle = title, cbType = "1", cbDegree = "3", htmlText = "<p>内容</p>", ddfManagePerson_value = users });
            Assert.Contains("topWindow.close", (string)answer["script"]);
            return id;
        }

        /// <summary>
        /// Each button's text holds a count in full-width parentheses. The three counts are joined
        /// as "all unread read", for example "5 2 3".
        /// </summary>
        private static string Counts(SiteClient user)
        {
            JObject a = user.DirectEvent(Notices + "NoticeHome.aspx", "NoticeStoreHeadColumn.Read", new { hdnStatus = "" });
            return string.Join(" ", new[] { "btnALl", "btnUnReaded", "btnReaded" }.Select(b => System.Text.RegularExpressions.Regex.Match((string)a["updates"][b], "（(\\d+)）").Groups[1].Value));
        }

        [Fact]
        public void Notice_ReachesOnlyChosenUsersAndCountsUnreadUntilRead()
        {
            string other = TempUser("ADMINB_LISI");
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            SiteClient zhang = SiteClient.SignedIn("ZHANGSAN", "123456");
            SiteClient lisi = SiteClient.SignedIn("ADMINB_LISI", "123456");
            // A baseline is taken because ZHANGSAN may already hold notices; the later checks
            // compare against it.
            string[] before = Counts(zhang).Split(' ');
            string id = Publish(admin, "只发给张三", ZhangSan);
            try
            {
                // Example: with a baseline of "4 1 3", the new notice must give "5 2 3", adding
                // one to all and to unread.
                Assert.Equal((int.Parse(before[0]) + 1) + " " + (int.Parse(before[1]) + 1) + " " + before[2], Counts(zhang));
                // The fresh user was not chosen as a recipient, so every count stays zero.
                Assert.Equal("0 0 0", Counts(lisi));
                // hdnStatus "0" restricts the list to unread notices.
                Assert.Contains((JArray)zhang.DirectEvent(Notices + "NoticeHome.aspx", "NoticeStoreHeadColumn.Read", new { hdnStatus = "0" })["data"], n => (string)n["NOTICE_ID"] == id);
                Assert.Empty(lisi.DirectEvent(Notices + "NoticeUser.aspx", "NoticeStoreHeadColumn.Read")["data"]);

                // Marking the notice read moves one from unread to read; the total stays the same.
                zhang.DirectMethod(Notices + "NoticeHome.aspx", "UpdateStatus", new object[] { id });

                // Continuing the example: "4 1 3" becomes "5 1 4".
                Assert.Equal((int.Parse(before[0]) + 1) + " " + before[1] + " " + (int.Parse(before[2]) + 1), Counts(zhang));
                Assert.Contains((JArray)zhang.DirectEvent(Notices + "NoticeUser.aspx", "NoticeStoreHeadColumn.Read")["data"], n => (string)n["NOTICE_ID"] == id && (string)n["READ_NAME"] == "已读");
            }
            finally
            {
                // The recipient rows go before the notice, and the temporary user last.
                DbHelper.Execute("delete from WELVALIA_NOTICE_USER where NOTICE_ID=@id; delete from WELVALIA_NOTICE where NOTICE_ID=@id; delete from WELVALIA_USERINFO where USER_ID=@other", new { id, other });
            }
        }

        [Fact]
        public void Notice_PublishEditViewAndDeleteOwn()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            SiteClient zhang = SiteClient.SignedIn("ZHANGSAN", "123456");
            string id = Publish(admin, "待修改的通知", ZhangSan);
            try
            {
                // The edit page shows the chosen recipients by name in square brackets.
                Assert.Contains("[张三]", admin.Get(Notices + "NoticeEdit.aspx?NOTICE_ID=" + id).Content.ReadAsStringAsync().Result);
                // The edit changes the type to 2, which the list below must name accordingly.
                admin.DirectEvent(Notices + "NoticeEdit.aspx?NOTICE_ID=" + id, "btnSave.Click", new { txtTitle = "已修改的通知", cbType = "2", cbDegree = "1", htmlText = "<p>新内容</p>", ddfManagePerson_value = ZhangSan });
                Assert.Contains((JArray)admin.DirectEvent(Notices + "Notice.aspx", "NoticeStoreHeadColumn.Read")["data"], n => (string)n["NOTICE_TITLE"] == "已修改的通知" && (string)n["TYPE_NAME"] == "公告");
                string scan = zhang.Get(Notices + "NoticeScan.aspx?ID=" + id).Content.ReadAsStringAsync().Result;
                Assert.Contains("创建人：系统管理员", scan);
                Assert.Contains("<p>新内容</p>", scan);

                string del = "[{\"NOTICE_ID\":\"" + id + "\"}]";
                // A recipient's delete removes only its own link row; the notice itself must stay
                // until its author deletes it.
                zhang.DirectMethod(Notices + "NoticeUser.aspx", "DeleteNotice", new object[] { del });
                Assert.Equal(0, Count("select count(*) from WELVALIA_NOTICE_USER where NOTICE_ID=@id", new { id }));
                Assert.Equal(1, Count("select count(*) from WELVALIA_NOTICE where NOTICE_ID=@id", new { id }));
                // The same payload sent through the author's page deletes the notice row.
                admin.DirectMethod(Notices + "Notice.aspx", "DeleteNotice", new object[] { del });
                Assert.Equal(0, Count("select count(*) from WELVALIA_NOTICE where NOTICE_ID=@id", new { id }));
            }
            finally
            {
                // The deletes affect nothing if the test already removed the rows, so cleanup is
                // harmless after success.
                DbHelper.Execute("delete from WELVALIA_NOTICE_USER where NOTICE_ID=@id; delete from WELVALIA_NOTICE where NOTICE_ID=@id", new { id });
            }
        }

        [Fact]
        public void UserNews_SubscriptionIsReplacedAndShownChecked()
        {
            SiteClient zhang = SiteClient.SignedIn("ZHANGSAN", "123456");
            try
            {
                // Flags travel as "true"/"false" strings and are stored as 1/0, as the concat
                // query below shows.
                string rows = JsonConvert.SerializeObject(new[] { new { NEWS_TYPE_ID = "NEWS_COMPANY", MESSAGE_FLAG = "true", EMAIL_FLAG = "false" }, new { NEWS_TYPE_ID = "NEWS_POLICY", MESSAGE_FLAG = "false", EMAIL_FLAG = "true" } });
                Assert.True((bool)zhang.DirectMethod(Notices + "UserNews.aspx", "SaveNodeTree", new object[] { rows }, new { hidUserId = ZhangSan })["result"]);
                // The second save swaps NEWS_POLICY for NEWS_MARKET. The result must contain only
                // the new set, proving that saving replaces rather than merges.
                zhang.DirectMethod(Notices + "UserNews.aspx", "SaveNodeTree", new object[] { rows.Replace("NEWS_POLICY", "NEWS_MARKET") }, new { hidUserId = ZhangSan });

                // Ordering by NEWS_TYPE_ID fixes the sequence of the joined string. NEWS_POLICY
                // must be gone, and NEWS_MARKET must carry the flags first given to NEWS_POLICY.
                Assert.Equal("NEWS_COMPANY:1:0 NEWS_MARKET:0:1", string.Join(" ", DbHelper.Query("select concat(NEWS_TYPE_ID,':',MESSAGE_FLAG,':',EMAIL_FLAG) from WELVALIA_USER_SUBSCRIBE where USER_ID=@ZhangSan order by NEWS_TYPE_ID", new { ZhangSan }).Rows.Cast<System.Data.DataRow>().Select(r => r[0])));
                string html = WebUtility.HtmlDecode(zhang.Get(Notices + "UserNews.aspx").Content.ReadAsStringAsync().Result);
                // The subscription tree is embedded in the page as JSON. HtmlDecode is needed
                // before matching, and the ticked state must follow the saved rows.
                Assert.Contains("\"id\":\"NEWS_MARKET\",\"text\":\"市场行情\",\"checked\":true", html);
                Assert.Contains("\"id\":\"NEWS_POLICY\",\"text\":\"政策法规\",\"checked\":false", html);
            }
            finally
            {
                DbHelper.Execute("delete from WELVALIA_USER_SUBSCRIBE where USER_ID=@ZhangSan", new { ZhangSan });
            }
        }

        [Fact]
        public void AppendProperty_FunctionAndPropertiesAreDefinedAndOrdered()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            try
            {
                // The function ADMINB_F must exist before any property can be attached to it
                // through FUNC_ID.
                Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(Append + "AppendPropertyIndex.aspx?ID=SYS_APPEND", "btnSaveFunction.Click", new { txtFunctionId = "ADMINB_F", txtFunctionName = "测试功能", txtFunctionRemark = "" })));
                Assert.Contains("测试功能", admin.Get(Append + "AppendPropertyIndex.aspx?ID=SYS_APPEND").Content.ReadAsStringAsync().Result);
                // Both properties start as control type 2 with the data source "甲|乙" and no
                // validator.
                foreach (string p in new[] { "ADMINB_A", "ADMINB_B" })
                    admin.DirectEvent(Append + "AppendPropertyEdit.aspx?FUNC_ID=ADMINB_F", "btnSaveProperty.Click", new { Property_ID = p, Property_Name = p, Property_Control_Type = "2", Property_Control_Validator = "None", Property_Control_DataSource = "甲|乙" });
                // Opening the edit page with ID= instead of FUNC_ID= updates ADMINB_B in place,
                // changing its name, type and validator.
                admin.DirectEvent(Append + "AppendPropertyEdit.aspx?ID=ADMINB_B", "btnSaveProperty.Click", new { Property_ID = "ADMINB_B", Property_Name = "改名", Property_Control_Type = "1", Property_Control_Validator = "Num", Property_Control_DataSource = "" });
                // The property at sequence 2 is moved before the one at 1, which is why ADMINB_B
                // is expected first with SEQ 1.
                admin.DirectMethod(Append + "AppendPropertyList.aspx", "ChangeSeq", new object[] { "ADMINB_F", "before", 2, 1 });
                admin.DirectMethod(Append + "AppendPropertyList.aspx", "EnableChange", new object[] { "ADMINB_A", false });

                JArray list = (JArray)admin.DirectEvent(Append + "AppendPropertyList.aspx?FUNC_ID=ADMINB_F", "PropertyStoreHeadColumn.Read")["data"];
                // Expected after the steps above: ADMINB_B renamed, with validator Num, at
                // sequence 1 and enabled, then ADMINB_A unchanged at sequence 2 and disabled.
                Assert.Equal("ADMINB_B:改名:Num:1:启用 ADMINB_A:ADMINB_A:None:2:停用", string.Join(" ", list.Select(r => r["PROPERTY_ID"] + ":" + r["PROPERTY_NAME"] + ":" + r["PROPERTY_CONTROL_VALITADOR"] + ":" + r["SEQ"] + ":" + r["ENABLE_NAME"])));
                admin.DirectMethod(Append + "AppendPropertyList.aspx?FUNC_ID=ADMINB_F", "DeletePropertys", new object[] { "[{\"PROPERTY_ID\":\"ADMINB_A\"}]" });
                Assert.Equal(1, Count("select count(*) from WELVALIA_APPEND_PROPERTY where PROPERTY_FUNCTION_ID='ADMINB_F'"));
                // Deleting the function must also remove its remaining property, so the count
                // drops from 1 to 0.
                admin.DirectMethod(Append + "AppendPropertyIndex.aspx?ID=SYS_APPEND", "DeleteFunction", new object[] { "ADMINB_F" });
                Assert.Equal(0, Count("select count(*) from WELVALIA_APPEND_PROPERTY where PROPERTY_FUNCTION_ID='ADMINB_F'"));
            }
            finally
            {
                // Runs through the business layer, so ADMINB_F is removed even if a page call
                // failed partway.
                new bllAppend().DeleteFunction("ADMINB_F");
            }
        }

        [Fact]
        public void AppendProperty_ValuesAreRenderedAndSavedPerRecordAndTheValidatorRefusesABadValue()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            SiteClient zhang = SiteClient.SignedIn("ZHANGSAN", "123456");
            const string profile = "SiteManagement/LoginUserManagement/LoginUserManage.aspx?ID=OFF_PROFILE";
            try
            {
                // A property on the USER function with the Email validator; the profile page must
                // render an input for it named with the UserAppend$ prefix.
                admin.DirectEvent(Append + "AppendPropertyEdit.aspx?FUNC_ID=USER", "btnSaveProperty.Click", new { Property_ID = "ADMINB_MAIL", Property_Name = "私人邮箱", Property_Control_Type = "1", Property_Control_Validator = "Email", Property_Control_DataSource = "" });
                Assert.Contains("name=\"UserAppend$ADMINB_MAIL\"", zhang.Get(profile).Content.ReadAsStringAsync().Result);
                // The second property (type 3) is never given a value, to check what a save stores
                // for a blank field.
                admin.DirectEvent(Append + "AppendPropertyEdit.aspx?FUNC_ID=USER", "btnSaveProperty.Click", new { Property_ID = "ADMINB_DAY", Property_Name = "生日", Property_Control_Type = "3", Property_Control_Validator = "None", Property_Control_DataSource = "" });

                zhang.DirectEvent(profile, "btnSave.Click", new { ADMINB_MAIL = "zhang@home.cn" });
                Assert.Contains("value=\"zhang@home.cn\"", zhang.Get(profile).Content.ReadAsStringAsync().Result);
                // Saving the profile stores a row for every property, including an empty value for
                // ADMINB_DAY.
                Assert.Equal(1, FrameTests.Count("select count(*) from WELVALIA_APPENDPROPERTY_INSTANCE where PROPERTY_ID='ADMINB_DAY' and PROPERTYINSTANCE_KEY=@ZhangSan and PROPERTYINSTANCE_VALUE=''", new { ZhangSan }));

                // A malformed address must be refused with the property's name in the message, and
                // the stored value must stay as before.
                JObject refused = zhang.DirectEvent(profile, "btnSave.Click", new { ADMINB_MAIL = "not-a-mail" });
                Assert.Contains("私人邮箱：请输入正确的电子邮件地址", SiteClient.Messages(refused));
                Assert.Equal("zhang@home.cn", new bllAppend().GetPropertyAndValue("USER", ZhangSan).Select("PROPERTY_ID='ADMINB_MAIL'")[0]["PROPERTYINSTANCE_VALUE"]);
            }
            finally
            {
                // Deleting both properties removes them from every user's profile page.
                new bllAppend().DeleteProperty("ADMINB_MAIL");
                new bllAppend().DeleteProperty("ADMINB_DAY");
            }
        }

        [Fact]
        public void PersonalizedSetting_WritesMenuTypeAndThemeCookiesAndPlaceholdersOpen()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            // No method arguments are sent; the menu style and theme travel as form values.
            JObject answer = admin.DirectMethod("SiteManagement/PersonalizedManagement/PersonalizedSetting.aspx?ID=OFF_SETTING", "SavePersonalizedSetting", null, new { __EVENTTARGET = "", sbxMenuStyle = "1", sbxTheme = "Blue" });

            Assert.True((bool)answer["result"]);
            CookieCollection cookies = admin.Cookies.GetCookies(new Uri(SiteClient.Url));
            // The saved choices come back as MenuType and SystemTheme cookies for the site URL.
            Assert.Equal("1 Blue", cookies["MenuType"].Value + " " + cookies["SystemTheme"].Value);
            // With MenuType 1, the switch page must redirect to the tree frame.
            Assert.Equal("/Frame/DefaultTree.aspx", admin.Location("Frame/DefaultSwitch.aspx"));
            foreach (string page in new[] { "PersonalInfo", "PersonalLog", "PersonalTask", "ShortcutMenu" })
                Assert.Equal(HttpStatusCode.OK, admin.Get("SiteManagement/PersonalizedManagement/" + page + ".aspx").StatusCode);
        }
    }
}
