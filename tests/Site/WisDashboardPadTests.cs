/*
 * Exercises the work-reporting dashboards, pickers and pad pages. Each test inserts plans, report
 * rows, dispatch orders, devices, positions or notices directly through DbHelper, calls the pages
 * over HTTP, then checks both the answers and the rows they leave. Unique() tags each run's keys
 * so repeated runs don't collide, and every test deletes its rows in finally, child tables before
 * parent tables. Pages exposing [WebMethod] members are called through PageMethod. The other calls
 * go through SiteClient, and tests using an unsigned SiteClient call EnsureRegistered first.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using ALSAREL.Component.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>Work reporting: dashboards, pad login, dispatching and pad checks.</summary>
    public class WisDashboardPadTests
    {
        /// <summary>
        /// The first 8 hex digits of a GUID, short enough to fit the code columns yet unlikely to
        /// repeat between runs.
        /// </summary>
        private static string Unique()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>A page's [WebMethod] posted as JSON; the answer's "d".</summary>
        private static JToken PageMethod(string path, string method, object args)
        {
            // A fresh HttpClient carries no cookies, so page methods are called without a
            // signed-in session.
            HttpClient http = new HttpClient { BaseAddress = new Uri(SiteClient.Url) };
            // The method name is appended to the page path, and the arguments go as a JSON object
            // whose property names must match the method's parameters; .Result blocks until the
            // answer arrives.
            string body = http.PostAsync(path + "/" + method, new StringContent(JsonConvert.SerializeObject(args), Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
            // ASP.NET page methods wrap their return value in a "d" property, which is unwrapped
            // here.
            return JObject.Parse(body)["d"];
        }

        [Fact]
        public void Dashboards_ShowPlansReportedCountsAndTheRollingNotice()
        {
            SiteClient.EnsureRegistered();
            string step = "工序" + Unique(), material = "物料" + Unique(), plan = "P" + Unique(), notice = "看板" + Unique();
            // bg_num is very large, so this step and plan outrank existing data. Good 999997 plus
            // process and material dust of 2 and 1 accounts for 1000000. Notice type '3' is the
            // kind the rolling-text method reads.
            DbHelper.Execute("insert into WIS_pplan (pplan_code, typeid, pplan_num, jh_material_name, pp_begin) values (@plan, 2, 5, @material, now()); "
                + "insert into WIS_bg (pplan_code, process_code, process_name, pg_material_name, bg_num, good_num, process_dust, material_dust, bg_end, bg_code, pg_id) values (@plan, '10', @step, @material, 1000000, 999997, 2, 1, now(), @plan, 0); "
                + "insert into WELVALIA_NOTICE (NOTICE_ID, NOTICE_TYPE, NOTICE_CONTENT, CREATE_DATE) values (@notice, '3', @notice, now())", new { plan, step, material, notice });
            try
            {
                const string One = "WIS/Report/dashboard.aspx", Two = "WIS/Report/dashboard2.aspx";
                Assert.Contains(plan, (string)PageMethod(One, "getTable", new { num = 100 }));
                // With num 1 and dayRange 1, only the top step of the last day is returned, which
                // is this step because of its huge reported count.
                Assert.Equal(step, (string)PageMethod(One, "getBar", new { num = 1, dayRange = 1 })[0][0]);
                // getLine yields parallel arrays of dates and good counts: today's date alone and
                // "999997" as a string.
                Assert.Equal("[[\"" + DateTime.Today.ToString("yyyy-MM-dd") + "\"],[\"999997\"]]", PageMethod(One, "getLine", new { num = 1, proName = step }).ToString(Formatting.None));
                // The comparison uses >= because other rows in the database also add to the
                // good-piece total.
                Assert.True(Convert.ToInt64(JArray.Parse((string)PageMethod(One, "getPie", new { }))[0]["良品"]) >= 999997);
                Assert.Equal(material, (string)JArray.Parse((string)PageMethod(Two, "getPie", new { num = 1 }))[0]["name"]);
                // getRollText is a DirectMethod answered through "result", not a page method under
                // "d".
                Assert.Equal(notice, (string)new SiteClient().DirectMethod(One, "getRollText", new object[0])["result"]);
            }
            finally
            {
                // Report rows go before their plan, and the notice is removed by its own id.
                DbHelper.Execute("delete from WIS_bg where pplan_code=@plan; delete from WIS_pplan where pplan_code=@plan; delete from WELVALIA_NOTICE where NOTICE_ID=@notice", new { plan, notice });
            }
        }

        [Fact]
        public void PadLogin_WritesTheUserCookieReadByThePadPages()
        {
            SiteClient.EnsureRegistered();
            SiteClient pad = new SiteClient();
            // A wrong password must give the error message and no redirect.
            Assert.Contains("用户密码错误", SiteClient.Messages(pad.DirectEvent("WIS_pad/login.aspx", "btnLogin.Click", new { username = "zhangsan", password = "bad" })));
            // A correct login answers with a redirect to the check-login page instead of a
            // message.
            Assert.Equal("/WIS_pad/Checklogin.aspx", (string)pad.DirectEvent("WIS_pad/login.aspx", "btnLogin.Click", new { username = "zhangsan", password = "123456" })["redirect"]);
            // The same client's cookie, written at login, is what the pad page reads to show the
            // user's name.
            Assert.Contains("当前用户：张三", pad.Get("WIS_pad/Checklogin.aspx").Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void EmptyPages_OpenForASignedInUser()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            Assert.All(new[] { "WIS/TestHtml.aspx", "WIS/pdffile.aspx" }, p => Assert.Equal(200, (int)admin.Get(p).StatusCode));
        }

        [Fact]
        public void DevicePicker_ListsTheDevicesOfTheChosenClassAndItsSubclasses()
        {
            SiteClient.EnsureRegistered();
            string sort = "S" + Unique(), device = "D" + Unique();
            // The new class hangs under parent 100000 and holds one device, so listing the parent
            // must reach it through the subclass.
            DbHelper.Execute("insert into EAM_DEVICE_SORT (SORT_ID, PARENT_ID, SORT_NAME) values (@sort, '100000', @sort); insert into EAM_DEVICE_INFO (P_ID, DEVICE_NO, DEVICE_NAME, SORT_ID) values (@device, @device, '派工设备', @sort)", new { sort, device });
            try
            {
                SiteClient user = new SiteClient();
                Assert.Contains(device, user.DirectEvent("WIS/DeviceList.aspx", "DeviceStore.Read", new { hdnSort_Id = "100000" })["updates"]["Device"].ToString());
                // Another class id must not pull in the device.
                Assert.DoesNotContain(device, user.DirectEvent("WIS/DeviceList.aspx", "DeviceStore.Read", new { hdnSort_Id = "PUMP" })["updates"]["Device"].ToString());
            }
            finally
            {
                DbHelper.Execute("delete from EAM_DEVICE_INFO where P_ID=@device; delete from EAM_DEVICE_SORT where SORT_ID=@sort", new { sort, device });
            }
        }

        [Fact]
        public void PersonPicker_ListsTheUsersOfTheChosenDepartment()
        {
            SiteClient.EnsureRegistered();
            string position = "P" + Unique();
            // The position links the ZhangSan user id to department WIS_ASSEMBLY, so that
            // department's user list must include that user.
            DbHelper.Execute("insert into WELVALIA_POSITION (P_ID, POSITION_NAME, DEPT_ID) values (@position, '装配工', 'WIS_ASSEMBLY'); insert into WELVALIA_USER_POSITION (P_ID, POSITION_ID, USER_ID) values (@position, @position, '6f1c2a3e-5b7d-4e8f-9a0b-1c2d3e4f5a01')", new { position });
            try
            {
                SiteClient user = new SiteClient();
                Assert.Contains("装配车间", user.Get("WIS/personList.aspx").Content.ReadAsStringAsync().Result);
                Assert.Contains("张三", user.DirectEvent("WIS/personList.aspx", "personStore.Read", new { hdnDepartment = "WIS_ASSEMBLY" })["updates"]["person"].ToString());
                // A different department must not list the user.
                Assert.DoesNotContain("张三", user.DirectEvent("WIS/personList.aspx", "personStore.Read", new { hdnDepartment = "WIS_MACHINING" })["updates"]["person"].ToString());
            }
            finally
            {
                DbHelper.Execute("delete from WELVALIA_USER_POSITION where P_ID=@position; delete from WELVALIA_POSITION where P_ID=@position", new { position });
            }
        }

        [Fact]
        public void PadCheck_CountsGoodScrapAndRepairAndRecordsTheRepair()
        {
            SiteClient.EnsureRegistered();
            string batch = "B" + Unique(), bg = "BG" + Unique();
            // One multi-statement batch: @plan keeps the plan's auto id. The second
            // last_insert_id() then returns the dispatch order's id, which becomes the report's
            // pg_id. The order of the inserts matters for both.
            DbHelper.Execute("insert into WIS_pplan (pplan_code, typeid, pplan_num) values (@batch, 2, 10); set @plan = last_insert_id(); "
                + "insert into WIS_pg (pg_code, pplan_id, batch_code, process_code, process_name, pg_num) values (@batch, @plan, @batch, '10', '装配', 10); "
                + "insert into WIS_bg (bg_code, pg_id, pplan_id, batch_code, process_code, process_name, bg_num) values (@bg, last_insert_id(), @plan, @batch, '10', '装配', 10)", new { batch, bg });
            try
            {
                SiteClient pad = new SiteClient();
                pad.DirectEvent("WIS_pad/login.aspx", "btnLogin.Click", new { username = "zhangsan", password = "123456" });
                const string Page = "WIS_pad/processCheck.aspx";
                Assert.Contains(bg, pad.Get(Page).Content.ReadAsStringAsync().Result);
                // The report and dispatch ids are read back because they were generated by the
                // database.
                string bgId = Convert.ToString(DbHelper.Scalar("select bg_id from WIS_bg where bg_code=@bg", new { bg }));
                string pgId = Convert.ToString(DbHelper.Scalar("select pg_id from WIS_bg where bg_code=@bg", new { bg }));
                string key = JsonConvert.SerializeObject(new { bg_id = bgId, bg_code = bg });
                // Three checks on one report: result 1 with 7 pieces, result 2 with 1, result 3
                // with 2. The first save must answer 1.
                Assert.Equal(1, (int)pad.DirectMethod(Page, "save_click", new object[] { key }, new { check_result = "1", num = "7" })["result"]);
                pad.DirectMethod(Page, "save_click", new object[] { key }, new { check_result = "2", num = "1" });
                pad.DirectMethod(Page, "save_click", new object[] { key }, new { check_result = "3", num = "2" });
                // Casting to char makes Json.NET serialize the DataTable rows with string values,
                // in the form completeCheck receives.
                string checks = JsonConvert.SerializeObject(DbHelper.Query("select cast(ng_type as char) as ng_type, cast(ng_num as char) as ng_num from WIS_processCheck where bg_id=@bgId", new { bgId }));
                string plan = Convert.ToString(DbHelper.Scalar("select pplan_id from WIS_bg where bg_code=@bg", new { bg }));
                string one = JsonConvert.SerializeObject(new { bg_id = bgId, batch_code = batch, pg_id = pgId, process_code = "10", pplan_id = plan });
                // completeCheck gets the report's keys plus all recorded checks and totals them
                // into the report.
                Assert.Contains("保存成功", SiteClient.Messages(pad.DirectMethod(Page, "completeCheck", new object[] { one, checks })));
                // Expected values: good 7, process scrap 1, repair 2, checked flag 1, dispatch
                // type 3 and plan type 2.
                Assert.Equal("7,1,2,1,3,2", string.Join(",", DbHelper.Query("select good_num, process_dust, fix_num, ischecked, pgtype, typeid from WIS_bg b join WIS_pg g on g.pg_id=b.pg_id join WIS_pplan p on p.pplan_id=b.pplan_id where bg_code=@bg", new { bg }).Rows[0].ItemArray));
                // The two repair pieces must also produce a repair record whose code starts with
                // FXD.
                Assert.Equal(2, Convert.ToInt32(DbHelper.Scalar("select repaire_num from WIS_repaireRecord where source_bg_id=@bgId and repaire_code like 'FXD%'", new { bgId })));
            }
            finally
            {
                // Child rows (repair records, checks, reports) are deleted before the dispatch
                // orders and the plan they reference.
                DbHelper.Execute("delete from WIS_repaireRecord where source_batch_code=@batch; delete c from WIS_processCheck c join WIS_bg b on b.bg_id=c.bg_id where b.bg_code=@bg; delete from WIS_bg where bg_code=@bg; delete from WIS_pg where batch_code=@batch; delete from WIS_pplan where pplan_code=@batch", new { batch, bg });
            }
        }

        [Fact]
        public void PadRepairList_ReleasesReworkOrdersFromTheFailedStepOn()
        {
            SiteClient.EnsureRegistered();
            string batch = "B" + Unique(), bg = "BG" + Unique(), guid = Guid.NewGuid().ToString();
            // Three dispatch orders for steps 10, 20 and 30. A checked report at step 20 has
            // fix_num 3, and an open repair record (status 0) for 3 pieces is tied to that report.
            DbHelper.Execute("insert into WIS_pg (pg_code, batch_code, process_code, process_name, pg_num) values (concat(@batch,'a'), @batch, '10', '下料', 10), (concat(@batch,'b'), @batch, '20', '焊接', 10), (concat(@batch,'c'), @batch, '30', '装配', 10); "
                + "insert into WIS_bg (bg_code, pg_id, pg_code, batch_code, process_code, process_name, bg_num, fix_num, ischecked) select @bg, pg_id, pg_code, @batch, '20', '焊接', 10, 3, 1 from WIS_pg where pg_code=concat(@batch,'b'); "
                + "insert into WIS_repaireRecord (guid, source_bg_id, source_batch_code, repaire_num, status) select @guid, bg_id, @batch, 3, 0 from WIS_bg where bg_code=@bg", new { batch, bg, guid });
            try
            {
                SiteClient pad = new SiteClient();
                pad.DirectEvent("WIS_pad/login.aspx", "btnLogin.Click", new { username = "zhangsan", password = "123456" });
                const string Page = "WIS_pad/FixList.aspx";
                Assert.Contains(bg, pad.Get(Page).Content.ReadAsStringAsync().Result);
                // The payload names the failed step 20, its report and dispatch order, and the 3
                // pieces to rework.
                string data = JsonConvert.SerializeObject(new { guid, process_code = "20", source_batch_code = batch, bg_code = bg, pg_code = batch + "b", repaire_num = "3" });
                pad.DirectMethod(Page, "releaseTask", new object[] { data });
                // Releasing sets the record's status to 1 and stores the new rework batch code
                // used below.
                string reworkBatch = Convert.ToString(DbHelper.Scalar("select new_batch_code from WIS_repaireRecord where guid=@guid and status=1", new { guid }));
                // Rework orders start at the failed step: 20 and 30, but not 10, each for 3
                // pieces. Each must carry type 2, fix level 1 and the signed-in pad user's name.
                Assert.Equal("20,3,2,1,张三;30,3,2,1,张三", string.Join(";", DbHelper.Query("select process_code, pg_num, pg_typeid, fix_level, pg_username from WIS_pg where batch_code=@reworkBatch and fix_source_bg_code=@bg order by process_code", new { reworkBatch, bg }).Rows.Cast<System.Data.DataRow>().Select(r => string.Join(",", r.ItemArray))));
            }
            finally
            {
                // The generated rework orders are matched by fix_source_bg_code, since their batch
                // code was chosen by the page.
                DbHelper.Execute("delete from WIS_pg where fix_source_bg_code=@bg; delete from WIS_repaireRecord where guid=@guid; delete from WIS_bg where bg_code=@bg; delete from WIS_pg where batch_code=@batch", new { batch, bg, guid });
            }
        }
    }
}
