/*
 * Drives the workshop terminal and the report pages end to end through SiteClient, seeding rows
 * straight into the database with DbHelper and then checking both the HTTP answers and the tables.
 * Batch creates a fresh plan and its dispatch orders under a random key, so each test finds only
 * its own rows. Terminal signs in the terminal worker and Report posts a work report for that
 * worker; CheckedReport then writes inspection results on top of such a report. Report pages are
 * read through their store reads and their Excel exports, which Export and HasRow open with NPOI.
 * Other tests share the database, so assertions look for this test's own codes or compare counts
 * taken before and after, never totals.
 */
using System;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using ALSAREL.Component.Data;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>Workshop terminal (WIS_WPC): login, start page, work reports, notices, requisition, secondary dispatch, routing card.</summary>
    public class WisWpcTests
    {
        private const string Wpc = "WIS_WPC/";
        /// <summary>
        /// User id that Batch assigns every order to and that Report posts reports under; ifAllowBg
        /// accepts this id and refuses others.
        /// </summary>
        private const string ZhangsanId = "6f1c2a3e-5b7d-4e8f-9a0b-1c2d3e4f5a01";

        /// <summary>A terminal user signed in by account and password, as the login page does it.</summary>
        private static SiteClient Terminal()
        {
            SiteClient.EnsureRegistered();
            SiteClient c = new SiteClient();
            // The posted button field selects the login path: this one checks account and
            // password, while the card login test posts cardlogin and a card number instead.
            HttpResponseMessage r = c.Raw(Wpc + "login.aspx", new { username = "zhangsan", password = "123456", Btnlogin = "登录" });
            // A successful login answers with a redirect to the start page, so a failed sign-in is
            // caught here rather than in whichever later step it would disturb.
            Assert.Equal("/WIS_WPC/Bglogin.aspx", r.Headers.Location.ToString());
            return c;
        }

        /// <summary>A batch of dispatch orders for 张三, one per process code, none needing inspection; returns the order codes.</summary>
        private static string[] Batch(params string[] processes)
        {
            // The first 8 hex characters of a GUID form a key shared by the plan code JH+key, the
            // batch PC+key and each order PG+key+process, so a caller gets the plan code back as
            // "JH" + code.Substring(2, 8); for example, key a1b2c3d4 and process 10 give order
            // PGa1b2c3d410 and plan JHa1b2c3d4.
            string key = Guid.NewGuid().ToString("N").Substring(0, 8);
            // The plan starts with typeid 2 and quantity 5; last_insert_id in the same command
            // returns its id, which every order stores as pplan_id.
            int plan = Convert.ToInt32(DbHelper.Scalar("insert into WIS_pplan (pplan_code, typeid, pplan_num, jh_material_id) values (@code, 2, 5, 'CP-001'); select last_insert_id();", new { code = "JH" + key }));
            string[] codes = new string[processes.Length];
            for (int i = 0; i < processes.Length; i++)
            {
                codes[i] = "PG" + key + processes[i];
                // Each order is for 5 pieces with ischeck 0 and is assigned to the fixed worker
                // id; pg_time now() places it inside the today-only date filters that later tests
                // use.
                DbHelper.Execute("insert into WIS_pg (pg_code, batch_code, pplan_id, pplan_code, pg_material_id, pg_material_name, process_code, process_name, pg_num, ischeck, bg_userid, bg_username, pg_typeid, pg_time) "
                    + "values (@code, @batch, @plan, @pcode, 'CP-001', '加热器', @process, '工序', 5, 0, @user, '张三', 1, now())", new { code = codes[i], batch = "PC" + key, plan, pcode = "JH" + key, process = processes[i], user = ZhangsanId });
            }
            return codes;
        }

        private static int Report(SiteClient c, string code, string num)
        {
            // The quantity is sent as a string, as the form would post it, and the int under
            // "result" tells the outcome: 1 when the report is accepted, other values in the cases
            // asserted below.
            return (int)c.DirectMethod(Wpc + "Wispgdbg.aspx", "finish_click", null, new { txtCode1 = code, _userid = ZhangsanId, bguser = "张三", bgnum_1 = num })["result"];
        }

        [Fact]
        public void Terminal_LoginByAccountOrCardAndLogoutFromTheStartPage()
        {
            SiteClient c = Terminal();
            // The start page shows the signed-in worker's name followed by the number 1001.
            Assert.Contains("张三（1001）", c.Get(Wpc + "Bglogin.aspx").Content.ReadAsStringAsync().Result);
            // A new client is used so that the signed-in session is untouched; a wrong password
            // answers with an alert script in the page instead of a redirect.
            Assert.Contains("alert('密码错误!')", new SiteClient().Raw(Wpc + "login.aspx", new { username = "zhangsan", password = "x", Btnlogin = "登录" }).Content.ReadAsStringAsync().Result);
            Assert.Equal("/WIS_WPC/Bglogin.aspx", new SiteClient().Raw(Wpc + "login.aspx", new { cardnumber = "0001001", cardlogin = "刷卡登录" }).Headers.Location.ToString());

            // Log rows are counted before and after the logout rather than as an absolute number,
            // because other runs leave rows of their own.
            string logouts = "select count(*) from WELVALIA_LOG where LOG_TYPE=202 and LOG_USERID=@id";
            long before = Convert.ToInt64(DbHelper.Scalar(logouts, new { id = ZhangsanId }));
            // The logout method's answer carries the redirect target back to the login page.
            Assert.Equal("/WIS_WPC/login.aspx", (string)c.DirectMethod(Wpc + "Bglogin.aspx", "btnLogout_Click", null)["redirect"]);
            Assert.Equal(before + 1, Convert.ToInt64(DbHelper.Scalar(logouts, new { id = ZhangsanId })));
        }

        [Fact]
        public void WorkReport_OnlyTheAssignedWorkerReportsAndNoMoreThanIsOpen()
        {
            // Only the first order is reported; the second order gives the plan two processes.
            string code = Batch("10", "20")[0];
            SiteClient c = Terminal();
            Assert.Contains(code, c.Get(Wpc + "Wispgdbg.aspx?CAREID=" + code).Content.ReadAsStringAsync().Result);
            // ifAllowBg returns 0 for a user the order is not assigned to and 1 for the assigned
            // worker.
            Assert.Equal(0, (int)c.DirectMethod(Wpc + "Wispgdbg.aspx", "ifAllowBg", null, new { txtCode1 = code, _userid = "admin" })["result"]);
            Assert.Equal(1, (int)c.DirectMethod(Wpc + "Wispgdbg.aspx", "ifAllowBg", null, new { txtCode1 = code, _userid = ZhangsanId })["result"]);

            // Worked sequence on an order of 5: a first report of 3 is accepted (1); a second
            // report of 3 exceeds the 2 still open and gives -6; a report of 0 gives -3.
            Assert.Equal(1, Report(c, code, "3"));
            Assert.Equal(-6, Report(c, code, "3"));
            Assert.Equal(-3, Report(c, code, "0"));
            DataRow bg = DbHelper.Query("select * from WIS_bg where pg_code=@code", new { code }).Rows[0];
            // good_num equals bg_num and ischecked is 1 because Batch creates orders that need no
            // inspection.
            Assert.Equal(new object[] { 3, 3, 1, ZhangsanId }, new[] { bg["bg_num"], bg["good_num"], bg["ischecked"], bg["bg_userid"] });
        }

        [Fact]
        public void WorkReport_BatchAndPlanCompleteWhenTheLastOrderIsReported()
        {
            string[] codes = Batch("10", "20");
            SiteClient c = Terminal();
            Assert.Equal(1, Report(c, codes[0], "5"));
            // Even after it is fully reported, the first order is not yet pgtype 3 while the plan
            // still has another order open.
            Assert.Equal(0L, Convert.ToInt64(DbHelper.Scalar("select count(*) from WIS_pg where pg_code=@code and pgtype=3", new { code = codes[0] })));
            Assert.Equal(1, Report(c, codes[1], "5"));
            // Once the last order is reported, both orders read pgtype 3 and the plan's typeid has
            // moved from 2 to 3.
            Assert.Equal(2L, Convert.ToInt64(DbHelper.Scalar("select count(*) from WIS_pg where pg_code in (@a, @b) and pgtype=3", new { a = codes[0], b = codes[1] })));
            Assert.Equal(3, Convert.ToInt32(DbHelper.Scalar("select p.typeid from WIS_pplan p join WIS_pg g on g.pplan_id=p.pplan_id where g.pg_code=@code", new { code = codes[0] })));
        }
        [Fact]
        public void MyWorkReports_ListsTheTerminalUsersReports()
        {
            string code = Batch("10")[0];
            SiteClient c = Terminal();
            Assert.Equal(1, Report(c, code, "2"));
            // The list comes back as an update of the pgdinfo component rather than as a plain
            // data array.
            Assert.Contains(code, c.DirectEvent(Wpc + "Wisuserbg.aspx", "Store2.Read")["updates"]["pgdinfo"].ToString());
        }

        [Fact]
        public void Reports_WorkReportAndDispatchDetailListTheReportAndExport()
        {
            string code = Batch("10")[0];
            // The report is posted by a fresh terminal client; the report pages are then read as
            // admin.
            Assert.Equal(1, Report(Terminal(), code, "2"));
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            // Viewfile answers with a redirect to the path it was given.
            Assert.Equal("/WIS/wis.js", admin.Location(Wpc + "Viewfile.aspx?path=/WIS/wis.js"));
            // The date filters are set to today because Batch and Report stamp their rows with
            // now().
            string today = DateTime.Now.ToString("yyyy-MM-dd");

            Assert.Contains(code, admin.DirectEvent("WIS_report/WISbgdetail.aspx", "Store2.Read", new { dfStart1 = today, dfStart2 = today })["updates"]["pgdinfo"].ToString());
            // Posting __DirectEvent for the export button makes the page answer with the file
            // itself.
            HttpResponseMessage xls = admin.Raw("WIS_report/WISbgdetail.aspx", new { __DirectEvent = "btnExcel.Click", dfStart1 = today, dfStart2 = today });
            // The file name inside Content-Disposition is URL-escaped, so the escaped title is
            // compared in lower case.
            Assert.Contains(Uri.EscapeDataString("报工明细表_").ToLower(), xls.Content.Headers.ContentDisposition.ToString().ToLower());
            NPOI.SS.UserModel.ISheet sheet = new NPOI.HSSF.UserModel.HSSFWorkbook(xls.Content.ReadAsStreamAsync().Result).GetSheetAt(0);
            // The test expects its own report on the sheet's last row, with the order code in
            // column 1.
            Assert.Equal(code, sheet.GetRow(sheet.LastRowNum).GetCell(1).StringCellValue);

            string dispatched = admin.DirectEvent("WIS_report/Wispgdetail.aspx", "Store2.Read", new { dfStart = today, dfEnd = today })["updates"]["pgdinfo"].ToString();
            // The store data is HTML-encoded JSON, so &quot; stands for a quote; here the order
            // code is directly followed by the pg_time key.
            Assert.Contains(code + "&quot;,&quot;pg_time", dispatched);
            // complete_rate 40.00 is the 2 reported out of the 5 dispatched.
            Assert.Contains("&quot;complete_rate&quot;:40.00", dispatched);
        }

        [Fact]
        public void Reports_ScrapAndReworkStatisticsSumTheReportsPerPlanAndPerOrderAndExport()
        {
            string code = Batch("10")[0];
            Assert.Equal(1, Report(Terminal(), code, "4"));
            // Of the 4 reported, the results are set to 1 good, 1 process scrap, 2 material scrap
            // and 1 rework.
            DbHelper.Execute("update WIS_bg set good_num=1, process_dust=1, material_dust=2, fix_num=1 where pg_code=@code", new { code });
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            // Both the dispatch dates and the report dates are limited to today.
            var dates = new { dfStart1 = today, dfStart2 = today, dfEnd1 = today, dfEnd2 = today };

            string plans = admin.DirectEvent("WIS_report/Wisbfquery.aspx", "Store1.Read", dates)["updates"]["gpTask"].ToString();
            // bfs 3.0 is process_dust 1 plus material_dust 2, and bfl 75.00 is those 3 out of the
            // 4 reported; gfs 1.0 is fix_num.
            Assert.Contains("&quot;bfs&quot;:3.0,&quot;bfl&quot;:75.00,&quot;gfs&quot;:1.0,&quot;gfl&quot;:33.33", plans);
            Assert.Contains(code + "&quot;", admin.DirectEvent("WIS_report/Wisbfquery.aspx", "Store2.Read", dates)["updates"]["gpTaskSubmit"].ToString());
            // fgl 25.00 is the 1 rework out of the 4 reported.
            Assert.Contains("&quot;fgs&quot;:1.0,&quot;fgl&quot;:25.00", admin.DirectEvent("WIS_report/Wisfgquery.aspx", "Store2.Read", dates)["updates"]["gpTaskSubmit"].ToString());

            // as the reports open: the dispatch dates empty (no limit), the report dates from the first of the month to today
            var opened = new { dfStart1 = "", dfStart2 = "", dfEnd1 = DateTime.Now.ToString("yyyy-MM-01"), dfEnd2 = today };
            // Each entry pairs a report page with the title of its per-plan export.
            foreach (var report in new[] { new { page = "WIS_report/Wisbfquery.aspx", plans = "报废统计表-按生产计划单" }, new { page = "WIS_report/Wisfgquery.aspx", plans = "返工统计表-按生产计划" } })
            {
                // The first render of the page already lists the order, because its default date
                // ranges include today.
                Assert.Contains(code, admin.Get(report.page).Content.ReadAsStringAsync().Result);
                Assert.Contains(code + "&quot;", admin.DirectEvent(report.page, "Store2.Read", opened)["updates"]["gpTaskSubmit"].ToString());
                // both exports as opened write the rows listed: per plan (导出按生产计划单) and per dispatch order (导出按派工单)
                Assert.True(HasRow(Export(admin.Raw(report.page, new { __DirectEvent = "btnExcel1.Click", opened.dfStart1, opened.dfStart2, opened.dfEnd1, opened.dfEnd2, status = "gpTask" }), report.plans), 0, "JH" + code.Substring(2, 8)));
                // The per-order export title ends in -按派工单 and carries the order code in column 0.
                Assert.True(HasRow(Export(admin.Raw(report.page, new { __DirectEvent = "btnExcel2.Click", opened.dfStart1, opened.dfStart2, opened.dfEnd1, opened.dfEnd2, status = "gpTaskSubmit" }), "-按派工单"), 0, code));
            }
        }

        /// <summary>A report of 4 by 张三 on a new order of 机加车间 (5 minutes a piece), checked on the pad: 2 good, 1 scrapped by the material (料废), 1 to rework (毛刺); returns the report code.</summary>
        private static string CheckedReport(string process)
        {
            string code = Batch("10")[0];
            // Sets the department, a piece time of 5 per piece and the caller's process name, so
            // each test can filter its own rows by department or process.
            DbHelper.Execute("update WIS_pg set dept_id='WIS_MACHINING', dept_name='机加车间', hour=5, process_name=@process where pg_code=@code", new { code, process });
            Assert.Equal(1, Report(Terminal(), code, "4"));
            // The derived table t adds three check rows to the report: type 1 with an empty reason
            // and quantity 2, type 2 料废 with quantity 1 and type 3 毛刺 with quantity 1; each row's
            // guid is bg_code followed by its type.
            DbHelper.Execute("update WIS_bg set good_num=2, material_dust=1, fix_num=1 where pg_code=@code; insert into WIS_processCheck (guid, bg_id, bg_code, ng_type, ng_reason, ng_num, check_user_name, check_time) "
                + "select concat(bg_code, t.n), bg_id, bg_code, t.n, t.r, t.q, '李四', now() from WIS_bg, (select 1 n, '' r, 2 q union select 2, '料废', 1 union select 3, '毛刺', 1) t where pg_code=@code", new { code });
            return (string)DbHelper.Scalar("select bg_code from WIS_bg where pg_code=@code", new { code });
        }

        /// <summary>The record of a store read's answer whose column holds the value.</summary>
        private static JToken Row(JObject answer, string column, string value)
        {
            // Single throws unless exactly one record matches, so a missing or duplicated row
            // fails the test here.
            return answer["data"].Single(r => (string)r[column] == value);
        }

        /// <summary>The sheet of an export, after its file name is checked.</summary>
        private static NPOI.SS.UserModel.ISheet Export(HttpResponseMessage xls, string title)
        {
            // Checks the escaped title followed by an underscore, compared in lower case because
            // the case of the escape hex digits may differ.
            Assert.Contains(Uri.EscapeDataString(title + "_").ToLower(), xls.Content.Headers.ContentDisposition.ToString().ToLower());
            // HSSFWorkbook reads the binary .xls format, and only the first sheet is inspected.
            return new NPOI.HSSF.UserModel.HSSFWorkbook(xls.Content.ReadAsStreamAsync().Result).GetSheetAt(0);
        }

        private static bool HasRow(NPOI.SS.UserModel.ISheet sheet, int cell, string value)
        {
            // Starts at row 1 to skip the header and runs up to LastRowNum inclusive; a sheet
            // holding only a header gives an empty range and so false.
            return Enumerable.Range(1, sheet.LastRowNum).Any(i => sheet.GetRow(i).GetCell(cell).StringCellValue == value);
        }

        /// <summary>
        /// Fixed once, when the class is first used, in the same yyyy-MM-dd format the date fields
        /// expect.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");

        [Fact]
        public void Reports_InspectionResultsAndDefectsOfTheChosenWorkerExport()
        {
            string bg = CheckedReport("装配");
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            var form = new { dfStart1 = Today, dfStart2 = Today, bg_user_id = ZhangsanId, status = "gpTaskSubmit" };
            JToken row = Row(admin.DirectEvent("WIS_report/WIScheck.aspx", "Store1.Read", form), "bg_code", bg);
            Assert.Equal("李四", (string)row["check_user_name"]);
            // From the 4 reported: 2 good is 50, 1 material scrap is 25 and 1 rework is 25.
            Assert.Equal(new[] { 50.0, 25.0, 25.0 }, new[] { "good_rate", "material_dust_rate", "fix_rate" }.Select(c => (double)row[c]));
            // The second store lists only the two rows that carry a reason; the check row with the
            // empty reason does not appear.
            Assert.Equal(new[] { "料废", "毛刺" }, admin.DirectEvent("WIS_report/WIScheck.aspx", "Store2.Read", form)["data"].Where(r => (string)r["bg_code"] == bg).Select(r => (string)r["ng_reason"]));
            // An unknown worker id gives an empty result rather than every worker's rows.
            Assert.Empty(admin.DirectEvent("WIS_report/WIScheck.aspx", "Store1.Read", new { dfStart1 = Today, dfStart2 = Today, bg_user_id = "nobody" })["data"]);
            Assert.True(HasRow(Export(admin.Raw("WIS_report/WIScheck.aspx", new { __DirectEvent = "btnExcel2.Click", form.dfStart1, form.dfStart2, form.bg_user_id, form.status }), "质检结果表-不良明细"), 0, bg));
        }

        [Fact]
        public void Reports_PassRatePageListsDepartmentsAndProcessesAndExports()
        {
            // A random process name keeps the rate rows of this test apart from those of earlier
            // runs.
            string process = "工序" + Guid.NewGuid().ToString("N").Substring(0, 8);
            CheckedReport(process);
            // The processbill row is what makes the process show up among the page's process
            // choices.
            DbHelper.Execute("insert into WIS_processbill (bomver_id, process_code, process_name) values (0, '10', @process)", new { process });
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string page = admin.Get("WIS_report/Wishgl.aspx").Content.ReadAsStringAsync().Result;
            // The page offers the 全部 option, the department and the new process.
            Assert.All(new[] { "全部", "机加车间", process }, s => Assert.Contains(s, page));
            // good_rate 50.0 is the 2 good out of the 4 checked.
            Assert.Equal(50.0, (double)Row(admin.DirectEvent("WIS_report/Wishgl.aspx", "Store1.Read", new { dfEnd1 = Today, dfEnd2 = Today, cbxorganization = "机加车间", cbxprocessinfo = process }), "process_name", process)["good_rate"]);
            var dept = new { dfEnd3 = Today, dfEnd4 = Today, cbxorganization2 = "机加车间" };
            // Filtering on the single department yields exactly one department row.
            Assert.Single(admin.DirectEvent("WIS_report/Wishgl.aspx", "Store2.Read", dept)["data"]);
            Assert.True(HasRow(Export(admin.Raw("WIS_report/Wishgl.aspx", new { __DirectEvent = "btnExcel2.Click", dept.dfEnd3, dept.dfEnd4, dept.cbxorganization2 }), "部门合格率"), 0, "机加车间"));
        }

        [Fact]
        public void PassRate_IsTheGoodShareOfTheCheckedQuantityOnly()
        {
            string process = "工序" + Guid.NewGuid().ToString("N").Substring(0, 8);
            CheckedReport(process);
            string waiting = Batch("10")[0];
            // The second order shares the department and process but has ischeck set to 1, so its
            // report of 2 stays unchecked.
            DbHelper.Execute("update WIS_pg set dept_name='机加车间', process_name=@process, ischeck=1 where pg_code=@waiting", new { waiting, process });
            Assert.Equal(1, Report(Terminal(), waiting, "2"));
            // Calls the business method directly, with 全部 as the department argument.
            DataRow rate = new ALSAREL.Core.Bussiness.bllpgdbg().Getprocesshgl(Today, Today, "全部", process).Rows[0];
            // bg_num 6 = 4 + 2 reported; uncheck_num 2 is the waiting report; check_num 4;
            // good_num 2; good_rate 50.00 = 2 of the 4 checked, so the unchecked 2 count toward
            // nothing.
            Assert.Equal(new[] { "6", "2", "4", "2", "50.00" }, new[] { "bg_num", "uncheck_num", "check_num", "good_num", "good_rate" }.Select(c => rate[c].ToString()));
        }

        [Fact]
        public void Reports_EmployeePerformanceCountsTheHoursOfTheReportsAndExports()
        {
            string bg = CheckedReport("车削");
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            var form = new { dfEnd1 = Today, dfEnd2 = Today, bg_user_id = ZhangsanId, status = "gpTaskSubmit" };
            JToken row = Row(admin.DirectEvent("WIS_report/Wispersonment.aspx", "Store1.Read", form), "bg_code", bg);
            // With 5 per piece: bg_hour 20 = 4 × 5, good_hour 10 = 2 × 5 and effective_hour 15 = 3
            // pieces × 5.
            Assert.Equal(new[] { 20.0, 10.0, 15.0 }, new[] { "bg_hour", "good_hour", "effective_hour" }.Select(c => (double)row[c]));
            Assert.NotEmpty(admin.DirectEvent("WIS_report/Wispersonment.aspx", "Store2.Read", form)["data"]);
            // In this export the worker's name is in column 1.
            Assert.True(HasRow(Export(admin.Raw("WIS_report/Wispersonment.aspx", new { __DirectEvent = "btnExcel2.Click", form.dfEnd1, form.dfEnd2, form.bg_user_id, form.status }), "员工业绩表-按派工单"), 1, "张三"));
        }

        [Fact]
        public void Reports_PlanProgressCountsTheLastProcessAndExports()
        {
            string[] codes = Batch("10", "20");
            string plan = "JH" + codes[0].Substring(2, 8);
            // The plan needs a start date and a completion date of today to fall inside the date
            // filters.
            DbHelper.Execute("update WIS_pplan set pp_begin=now(), pp_complete=now() where pplan_code=@plan", new { plan });
            Assert.Equal(1, Report(Terminal(), codes[0], "5"));
            // The first process reports all 5 of its pieces and the last process only 3.
            Assert.Equal(1, Report(Terminal(), codes[1], "3"));
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            var form = new { dfStart1 = Today, dfStart2 = Today, dfEnd1 = Today, dfEnd2 = Today };
            JToken row = Row(admin.DirectEvent("WIS_report/Wisplandetail.aspx", "Store2.Read", form), "pplan_code", plan);
            // pg_num 10 = 5 + 5 across both orders; bg_num 3 comes from the last process only;
            // to_done_num 2 = 5 − 3; complete_rate 60 = 3 of 5.
            Assert.Equal(new[] { 10.0, 3.0, 2.0, 60.0 }, new[] { "pg_num", "bg_num", "to_done_num", "complete_rate" }.Select(c => (double)row[c]));
            // as the report opens: the start dates empty (no limit), completion from a month ago to today
            Assert.Contains(plan, admin.Get("WIS_report/Wisplandetail.aspx").Content.ReadAsStringAsync().Result);
            // Completion dates run from a month ago to today, as when the report first opens.
            var opened = new { dfStart1 = "", dfStart2 = "", dfEnd1 = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd"), dfEnd2 = Today };
            Assert.NotNull(Row(admin.DirectEvent("WIS_report/Wisplandetail.aspx", "Store2.Read", opened), "pplan_code", plan));
            Assert.True(HasRow(Export(admin.Raw("WIS_report/Wisplandetail.aspx", new { __DirectEvent = "btnExcel.Click", opened.dfStart1, opened.dfStart2, opened.dfEnd1, opened.dfEnd2 }), "加工进度表"), 0, plan));
        }

        [Fact]
        public void Reports_WorkshopOutputOfTheChosenWorkshopAndExport()
        {
            string bg = CheckedReport("铣削");
            // The report row carries the plan code that the output report is keyed by.
            string plan = (string)DbHelper.Scalar("select pplan_code from WIS_bg where bg_code=@bg", new { bg });
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            // The workshop is chosen by its department id, not by its name.
            var form = new { dfStart1 = Today, dfStart2 = Today, cbxorganization = "WIS_MACHINING" };
            JToken row = Row(admin.DirectEvent("WIS_report/Workyieldbydep.aspx", "Store2.Read", form), "pplan_code", plan);
            // complete_num 4 is the reported quantity; the rates come from 2 good and 1 material
            // scrap out of 4.
            Assert.Equal(new[] { 4.0, 50.0, 25.0 }, new[] { "complete_num", "good_rate", "material_dust_rate" }.Select(c => (double)row[c]));
            // In this export the plan code is in column 3.
            Assert.True(HasRow(Export(admin.Raw("WIS_report/Workyieldbydep.aspx", new { __DirectEvent = "btnExcel.Click", form.dfStart1, form.dfStart2, form.cbxorganization }), "车间产量报表"), 3, plan));
        }

        [Fact]
        public void Reports_QueryShellsOpen()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            // Only checks that both pages answer 200.
            Assert.All(new[] { "WIS_report/Wisquery.aspx", "GALBEDOR_report/Check_Wisquery.aspx" }, p => Assert.Equal(200, (int)admin.Get(p).StatusCode));
        }

        [Fact]
        public void ValuesApi_AnswersOnTheRouteRegisteredAtStart()
        {
            SiteClient c = new SiteClient();
            // The whole response bodies are compared exactly.
            Assert.Equal("[\"value1\",\"value2\"]", c.Get("api/values").Content.ReadAsStringAsync().Result);
            Assert.Equal("\"value\"", c.Get("api/values/5").Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void Notices_TheTerminalUserCountsReadsAndDeletesTheirNotices()
        {
            string id = Guid.NewGuid().ToString("N");
            // The random id serves as notice id, title and link id, and the link starts out unread
            // (READ_FLAG 0).
            DbHelper.Execute("insert into WELVALIA_NOTICE (NOTICE_ID, NOTICE_TITLE, NOTICE_TYPE, NOTICE_DEGREE, CREATE_USERID, CREATE_DATE) values (@id, @id, '1', '1', 'admin', now()); "
                + "insert into WELVALIA_NOTICE_USER (P_ID, NOTICE_ID, USER_ID, READ_FLAG) values (@id, @id, @user, 0)", new { id, user = ZhangsanId });
            SiteClient c = Terminal();
            // read returns the list for a status: "0" gives the unread list, "1" the read list and
            // "" the list after deletion.
            Func<string, string> read = status => c.DirectEvent(Wpc + "NoticeHome.aspx", "NoticeStoreHeadColumn.Read", new { hdnStatus = status })["updates"].ToString();
            // The unread count is taken from the database at this moment, because other notices
            // for this user may exist; the list header shows the same number.
            object unread = DbHelper.Scalar("select count(*) from WELVALIA_NOTICE_USER u join WELVALIA_NOTICE n on n.NOTICE_ID=u.NOTICE_ID where u.USER_ID=@user and u.READ_FLAG=0", new { user = ZhangsanId });
            string unreadList = read("0");
            Assert.Contains(id, unreadList);
            Assert.Contains("未读（" + unread + "）", unreadList);

            // UpdateStatus marks the notice as read, so it moves from the unread list to the read
            // list.
            c.DirectMethod(Wpc + "NoticeHome.aspx", "UpdateStatus", new object[] { id });
            Assert.DoesNotContain(id, read("0"));
            Assert.Contains(id, read("1"));
            // DeleteNotice takes a JSON array of rows that each carry a NOTICE_ID.
            c.DirectMethod(Wpc + "NoticeHome.aspx", "DeleteNotice", new object[] { "[{\"NOTICE_ID\":\"" + id + "\"}]" });
            Assert.DoesNotContain(id, read(""));
            // The notice itself survives; deleting only takes it off this user's list.
            Assert.Equal(1L, Convert.ToInt64(DbHelper.Scalar("select count(*) from WELVALIA_NOTICE where NOTICE_ID=@id", new { id })));
        }

        [Fact]
        public void Requisition_ListsTheOrdersBomMaterialsAndSavesTheRequestedQuantities()
        {
            string code = Batch("10")[0];
            // bomver_id 7001 ties the order to the BOM that lists the material BCP-001.
            DbHelper.Execute("update WIS_pg set bomver_id='7001' where pg_code=@code", new { code });
            object pgId = DbHelper.Scalar("select pg_id from WIS_pg where pg_code=@code", new { code });
            // Signs in through the normal site login, not the terminal login.
            SiteClient user = SiteClient.SignedIn("zhangsan", "123456");
            // The query string carries the order, department and user for a new requisition
            // (flag=1); the name is URL-escaped.
            string page = Wpc + "Wisllshenqing.aspx?flag=1&pgcode=" + code + "&pg_id=" + pgId + "&deptid=WIS_MACHINING&userid=" + ZhangsanId + "&username=" + Uri.EscapeDataString("张三");
            string html = user.Get(page).Content.ReadAsStringAsync().Result;
            Assert.Contains("BCP-001&quot;,&quot;MATERIAL_NAME&quot;:&quot;筒体", html);
            // sl_num 10.0 is the quantity the page proposes for the BOM material.
            Assert.Contains("&quot;sl_num&quot;:10.0", html);
            // The page proposes a requisition code of SL, then yyMMdd, then three digits; the test
            // saves with that same code.
            string llCode = Regex.Match(html, "SL" + DateTime.Now.ToString("yyMMdd") + "\\d{3}").Value;

            // The first argument holds the order rows and the second the material rows, requesting
            // 8 of the proposed 10.
            user.DirectMethod(page, "Save_Click", new object[] { "[{\"pg_code\":\"" + code + "\"}]", "[{\"MATERIAL_ID\":\"BCP-001\",\"sl_num\":\"10\",\"ll_num\":\"8\"}]" },
                new { deptid = "WIS_MACHINING", tfdll_userid = ZhangsanId, hdpg_id = pgId, dfStart = DateTime.Now.ToString("yyyy-MM-dd"), tfdll_code = llCode });
            DataRow ll = DbHelper.Query("select l.ll_id, l.ll_code, l.ll_userid, l.ll_deptid, m.material_id, m.ll_num from WIS_ll l join WIS_llm m on m.ll_id=l.ll_id where l.pg_id=@pgId", new { pgId }).Rows[0];
            Assert.Equal(new object[] { llCode, ZhangsanId, "WIS_MACHINING", "BCP-001", 8.0 }, new[] { ll["ll_code"], ll["ll_userid"], ll["ll_deptid"], ll["material_id"], ll["ll_num"] });
            // flag=0 opens the saved requisition by its ll_id.
            string view = user.Get(Wpc + "Wisllshenqing.aspx?flag=0&ll_id=" + ll["ll_id"]).Content.ReadAsStringAsync().Result;
            Assert.Contains(llCode, view);
            Assert.Contains("&quot;ll_num&quot;:8.0", view);
        }

        [Fact]
        public void SecondaryDispatch_SplitsPartOfAnOrderToAnotherWorkerThenReassignsTheRest()
        {
            string code = Batch("10")[0];
            // Gives each piece a time of 2.5 in the unit 分钟.
            DbHelper.Execute("update WIS_pg set hour=2.5, hourunit='分钟' where pg_code=@code", new { code });
            // The new worker's name is built from the order code, so it is unique to this run.
            string worker = "工" + code;
            string workerId = Guid.NewGuid().ToString();
            DbHelper.Execute("insert into WELVALIA_USERINFO (USER_ID, USER_NUM, USER_ACCOUNT, USER_NAME, ENABLE, CREATE_DATE) values (@workerId, 'W2', @workerId, @worker, 1, now())", new { workerId, worker });
            SiteClient c = Terminal();
            string html = c.Get(Wpc + "Wissecondpg.aspx").Content.ReadAsStringAsync().Result;
            // The page renders each row as HTML-encoded JSON in a data-record attribute; the regex
            // takes the one holding this order, which is then decoded and parsed.
            JObject row = JObject.Parse(HttpUtility.HtmlDecode(Regex.Match(html, "data-record=\"([^\"]*" + code + "[^\"]*)\"").Groups[1].Value));
            // The receiving worker is chosen by name in the row that is posted.
            row["bg_username"] = worker;
            // num is the quantity handed over and open the quantity the order still has open.
            Func<int, int, object> fields = (num, open) => new { _pgid = row["pg_id"], _pgnum = num, _opgnum = open, pplanid = row["pplan_id"], _pplan_code = row["pplan_code"], _pg_material_id = row["pg_material_id"], _pg_material_name = row["pg_material_name"] };

            // Hands 2 of the 5 open pieces to the new worker.
            c.DirectMethod(Wpc + "Wissecondpg.aspx", "save_click", new object[] { new JArray(row).ToString() }, fields(2, 5));
            // Ordered by pg_id, so the original order comes first and the split order second.
            DataTable orders = DbHelper.Query("select pg_code, pg_num, bg_userid, pg_user_id, standhour from WIS_pg where pplan_id=@plan order by pg_id", new { plan = (int)row["pplan_id"] });
            Assert.Equal(new object[] { 3, ZhangsanId }, new[] { orders.Rows[0]["pg_num"], orders.Rows[0]["bg_userid"] });
            // The split order has 2 pieces for the new worker, the terminal worker recorded in
            // pg_user_id, and a standhour of 150.0, which equals 2.5 × 60.
            Assert.Equal(new object[] { 2, workerId, ZhangsanId, 150.0 }, new[] { orders.Rows[1]["pg_num"], orders.Rows[1]["bg_userid"], orders.Rows[1]["pg_user_id"], orders.Rows[1]["standhour"] });
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            Assert.Contains((string)orders.Rows[1]["pg_code"], c.DirectEvent(Wpc + "Wissecondpg.aspx", "ypg.Read", new { dfStart = today, dfEnd = today })["updates"]["gpTaskSubmit"].ToString());

            // Handing over all 3 remaining pieces reassigns the original order instead of
            // splitting it.
            c.DirectMethod(Wpc + "Wissecondpg.aspx", "save_click", new object[] { new JArray(row).ToString() }, fields(3, 3));
            Assert.Equal(workerId, DbHelper.Scalar("select bg_userid from WIS_pg where pg_code=@code", new { code }));
            // The count stays at 2, so the second handover created no new order.
            Assert.Equal(2L, Convert.ToInt64(DbHelper.Scalar("select count(*) from WIS_pg where pplan_id=@plan", new { plan = (int)row["pplan_id"] })));
        }

        [Fact]
        public void RoutingCard_ShowsThePlansProcessesWithTheirReportsPaddedToFifteenRows()
        {
            string[] codes = Batch("10", "20");
            Assert.Equal(1, Report(Terminal(), codes[0], "2"));
            object plan = DbHelper.Scalar("select pplan_id from WIS_pg where pg_code=@code", new { code = codes[0] });
            // The plan id comes from the order; jh_code and jh_num are passed in the query string.
            string html = SiteClient.SignedIn("admin", "admin123").Get(Wpc + "lzdprint.aspx?pplan_id=" + plan + "&jh_code=JH1&jh_num=5").Content.ReadAsStringAsync().Result;
            // The company name parameter is expected HTML-encoded, as the page writes it.
            Assert.Contains("data-parameter=\"company\">" + HttpUtility.HtmlEncode(ALSAREL.Core.Bussiness.bllParameter.GetParameterbyname("Company_Name")), html);
            // Cuts the page from the routing card table onward, so the rows counted below belong
            // to that table only.
            string card = html.Substring(html.IndexOf("data-table=\"Lzd\""));
            // The row for process 10 shows the order of 5 and the 2 reported.
            Assert.Contains("<td>10</td><td>工序</td><td></td><td>5</td><td>2</td><td>2</td>", card);
            // 16 rows are one header row plus 15 body rows, even though the plan has only two
            // processes.
            Assert.Equal(16, Regex.Matches(card, "<tr>").Count);
        }
    }
}
