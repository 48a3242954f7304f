/*
 * Integration tests drive the work-order (WIS) dispatch pages through a signed-in SiteClient and
 * check the rows those pages write, using DbHelper SQL for both setup and assertions. Each test
 * builds a throwaway plan with Plan under a random code, calls the page's events and methods in
 * the order the page needs them, then checks the dispatch (WIS_pg), plan, requisition and notice
 * rows. Drop in finally removes everything keyed by that code, so a failing assertion still cleans
 * up.
 */
using System;
using System.Linq;
using ALSAREL.Component.Data;
using Newtonsoft.Json;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>Work reporting, dispatching: the console, order edit, work orders per step.</summary>
    public class WisDispatchTests
    {
        /// <summary>A released plan of 5 of a product whose default version has two steps (10, 20) and one BOM line (2 each); returns the plan id.</summary>
        private static int Plan(string code)
        {
            // One batch sets @ver from last_insert_id() after the version insert, so both steps
            // and the BOM line attach to that version; typeid 2 and pgtypeid 0 give a released,
            // not yet dispatched plan.
            DbHelper.Execute("insert into BOM_MATERIAL (MATERIAL_ID, MATERIAL_NAME) values (@code, '派工产品'); "
                + "insert into WIS_bomversion (material_id, version, isdefault) values (@code, 'V1', 1); set @ver = last_insert_id(); "
                + "insert into WIS_processbill (bomver_id, material_id, process_code, process_name, dept_name, hour, hourunit, ischeck) values (@ver, @code, '10', '下料', '机加车间', '2', '分钟', 1), (@ver, @code, '20', '装配', '装配车间', '1', '小时', 0); "
                + "insert into WIS_bombill (bomver_id, parent_id, material_id, single_num) values (@ver, @code, 'GB_6_Q235', 2); "
                + "insert into WIS_pplan (pplan_code, typeid, pgtypeid, pplan_num, jh_material_id, jh_material_name, releasedate) values (@code, 2, 0, 5, @code, '派工产品', now())", new { code });
            // The plan is found again by its unique code rather than by last_insert_id(), which
            // after the batch would not be the plan's id.
            return Convert.ToInt32(DbHelper.Scalar("select pplan_id from WIS_pplan where pplan_code=@code", new { code }));
        }

        /// <summary>
        /// Deletes children before parents: requisition lines before headers, notice users before
        /// dispatches, reports before dispatches, plan-copied bills before their versions, and
        /// master BOM rows last.
        /// </summary>
        private static void Drop(string code)
        {
            // Notice users are matched by a title containing the plan's highest batch_code, so
            // this subquery must run while the WIS_pg rows still exist.
            DbHelper.Execute("delete l from WMS_ApplyMaterialList l join WMS_ApplyMaterial a on a.GUID=l.Parent_Guid where a.pplan_code=@code; delete from WMS_ApplyMaterial where pplan_code=@code; "
                + "delete from WELVALIA_NOTICE_USER where NOTICE_ID in (select NOTICE_ID from WELVALIA_NOTICE where NOTICE_TITLE like concat('%', (select max(batch_code) from WIS_pg where pplan_code=@code), '%')); "
                + "delete from WIS_bg where pplan_code=@code; delete from WIS_pg where pplan_code=@code or pplan_id in (select pplan_id from WIS_pplan where pplan_code=@code); delete from WIS_pplan where pplan_code=@code; "
                + "delete b from WIS_proprocessbill b join WIS_proprocessversion v on v.proprover_id=b.proprover_id where v.pplan_code=@code; delete from WIS_proprocessversion where pplan_code=@code; "
                + "delete b from WIS_probombill b join WIS_probomversion v on v.probomver_id=b.probomver_id where v.pplan_code=@code; delete from WIS_probomversion where pplan_code=@code; "
                + "delete b from WIS_processbill b join WIS_bomversion v on v.bomver_id=b.bomver_id where v.material_id=@code; delete b from WIS_bombill b join WIS_bomversion v on v.bomver_id=b.bomver_id where v.material_id=@code; "
                + "delete from WIS_bomversion where material_id=@code; delete from BOM_MATERIAL where MATERIAL_ID=@code", new { code });
        }

        /// <summary>
        /// Covers the whole-plan assignment page: reading its step grid, saving it, and the rows
        /// the save produces.
        /// </summary>
        [Fact]
        public void TaskAssignment_CreatesOneOrderPerStepWithRequisitionAndClosesTheFullyDispatchedPlan()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            // "JHD" plus 8 hex characters of a new GUID keeps each run's rows apart from other
            // data and from other tests.
            string code = "JHD" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int plan = Plan(code);
            try
            {
                string page = "WIS/TaskAssignmentTest.aspx?planid=" + plan;
                Assert.Contains(code, admin.Get(page).Content.ReadAsStringAsync().Result);
                // The step store is read by the version id Plan created, found through the
                // material code.
                string bomver = Convert.ToString(DbHelper.Scalar("select bomver_id from WIS_bomversion where material_id=@code", new { code }));
                // The Store.Read event returns the grid rows that are sent back, unchanged, to
                // save_click below.
                string steps = admin.DirectEvent(page, "Store.Read", new { bomver_id = bomver })["data"].ToString(Formatting.None);
                // Both steps report a last_process_code of 10, the first step's code.
                Assert.Contains("\"last_process_code\":\"10\"", steps);
                var rows = JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, object>[]>(steps);
                // The header fields go as one JSON string, the grid rows as a second one, matching
                // save_click's two arguments.
                string basic = JsonConvert.SerializeObject(new { pplan_code = code, jh_material_id = code, jh_material_name = "派工产品", bomver_id = bomver, version = "V1" });
                admin.DirectMethod(page, "save_click", new object[] { basic, JsonConvert.SerializeObject(rows) });
                // Each step gets one order of the full 5, and its standard hour is stored in
                // seconds: 2 minutes gives 120 and 1 hour gives 3600. The check flag and the
                // department are copied from the step.
                Assert.Equal("10,5,120,1,机加车间;20,5,3600,0,装配车间", string.Join(";", DbHelper.Query("select process_code, pg_num, standhour, ischeck, dept_name from WIS_pg where pplan_code=@code and batch_code like 'GDPC%' order by process_code", new { code }).Rows.Cast<System.Data.DataRow>().Select(r => string.Join(",", r.ItemArray))));
                // With every step dispatched for the full quantity, the plan's pgtypeid changes
                // from 0 to 1.
                Assert.Equal(1, Convert.ToInt32(DbHelper.Scalar("select pgtypeid from WIS_pplan where pplan_id=@plan", new { plan })));
                // The requisition line for the BOM material is plan quantity times usage per unit:
                // 5 × 2 = 10.
                Assert.Equal(10.0, Convert.ToDouble(DbHelper.Scalar("select l.total_num from WMS_ApplyMaterialList l join WMS_ApplyMaterial a on a.GUID=l.Parent_Guid where a.pplan_code=@code and l.material_id='GB_6_Q235'", new { code })));
                // At least one notice whose title contains a batch code of the new orders has been
                // sent to a user.
                Assert.True(Convert.ToInt32(DbHelper.Scalar("select count(*) from WELVALIA_NOTICE_USER u join WELVALIA_NOTICE n on n.NOTICE_ID=u.NOTICE_ID join WIS_pg g on n.NOTICE_TITLE like concat('%', g.batch_code, '%') where g.pplan_code=@code", new { code })) > 0);
            }
            finally
            {
                Drop(code);
            }
        }

        /// <summary>
        /// Two orders are set up directly; only the second (suffix b) gets a work report in WIS_bg,
        /// so it can be edited but not deleted.
        /// </summary>
        [Fact]
        public void DispatchConsole_EditsOrdersAndDeletesOnlyThoseWithoutWorkReports()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string code = "JHD" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int plan = Plan(code);
            // The second statement inserts the report through a select on order b, which takes
            // that order's generated pg_id.
            DbHelper.Execute("insert into WIS_pg (pg_code, pplan_id, pplan_code, process_code, process_name, pg_num, pg_time) values (concat(@code,'a'), @plan, @code, '10', '下料', 5, now()), (concat(@code,'b'), @plan, @code, '20', '装配', 5, now()); "
                + "insert into WIS_bg (bg_code, pg_id, pplan_code, bg_num) select @code, pg_id, @code, 1 from WIS_pg where pg_code=concat(@code,'b')", new { code, plan });
            try
            {
                const string Page = "WIS/WisTaskDispatchingTest.aspx";
                string html = admin.Get(Page).Content.ReadAsStringAsync().Result;
                Assert.Contains(code + "a", html);
                Assert.Contains(code, admin.DirectEvent(Page, "dpg.Read")["data"].ToString());
                string edit = "WIS/WisTaskDispatchingEdit.aspx?pgcode=" + code + "a";
                Assert.Contains("下料", admin.Get(edit).Content.ReadAsStringAsync().Result);
                // The edit event saves quantity, name, check flag, department, user and order type
                // for order a.
                Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(edit, "BtnEditNgReason.Click", new { assignNum = "3", processNum = "10", processname = "粗下料", laborHour = "4", isMustCheck = "是", ifPrepare = "否", dept = "机加车间", user = "张三", gdtype = "1" })));
                // The "must check" answer is stored as ischeck 1, and the user as bg_username.
                Assert.Equal("3,粗下料,1,机加车间,张三,1", string.Join(",", DbHelper.Query("select pg_num, process_name, ischeck, dept_name, bg_username, pgtype from WIS_pg where pg_code=concat(@code,'a')", new { code }).Rows[0].ItemArray));
                // Date range fields sent with each deleteTaskSubmit call: the first of this month
                // to today, and twenty days ago to today.
                var dates = new { dfStart = DateTime.Today.ToString("yyyy-MM-01"), dfEnd = DateTime.Today.ToString("yyyy-MM-dd"), dfStart1 = DateTime.Today.AddDays(-20).ToString("yyyy-MM-dd"), dfEnd1 = DateTime.Today.ToString("yyyy-MM-dd") };
                // deleteTaskSubmit takes both the order code and its pg_id, so the id is looked up
                // for each order.
                Func<string, string> idOf = c => Convert.ToString(DbHelper.Scalar("select pg_id from WIS_pg where pg_code=@c", new { c }));
                // The reported order b is refused first; a's deletion then shows that a refusal
                // doesn't stop later deletions.
                Assert.Contains("已报工，不可删除", SiteClient.Messages(admin.DirectMethod(Page, "deleteTaskSubmit", new object[] { code + "b", idOf(code + "b") }, dates)));
                Assert.Contains("删除成功", SiteClient.Messages(admin.DirectMethod(Page, "deleteTaskSubmit", new object[] { code + "a", idOf(code + "a") }, dates)));
                // Only b is left for the plan after both calls.
                Assert.Equal(code + "b", Convert.ToString(DbHelper.Scalar("select group_concat(pg_code) from WIS_pg where pplan_code=@code", new { code })));
                // plantype moves the plan's pgtypeid to 1, the same change full dispatch makes in
                // the first test.
                admin.DirectMethod(Page, "plantype", new object[] { plan.ToString(), code }, dates);
                Assert.Equal(1, Convert.ToInt32(DbHelper.Scalar("select pgtypeid from WIS_pplan where pplan_id=@plan", new { plan })));
            }
            finally
            {
                Drop(code);
            }
        }

        /// <summary>
        /// Dispatches from the BOM tree page for the chosen material, with a plan quantity of 5.
        /// </summary>
        [Fact]
        public void BomDispatch_ShowsTheBomTreeAndCreatesOneOrderPerStepOfTheChosenMaterial()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string code = "JHD" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int plan = Plan(code);
            try
            {
                string page = "WIS/Wisprocesspg.aspx?planid=" + plan + "&materialid=" + code;
                string html = admin.Get(page).Content.ReadAsStringAsync().Result;
                // The tree shows nodes as code(name); GB_6_Q235's name comes from existing data,
                // since Plan doesn't insert it.
                Assert.Contains(code + "(派工产品)", html);
                Assert.Contains("GB_6_Q235(钢板)", html);
                // The node id packs level, material and position between '#'; for a plan of 5 and
                // a usage of 2 the child's quantity comes out as 10.
                Assert.Contains("\"pplannum\":\"10\"", admin.DirectEvent(page, "treeStore.Read", new { node = "0#" + code + "#root", pplannum1 = "5" }).ToString(Formatting.None));
                string bomver = Convert.ToString(DbHelper.Scalar("select bomver_id from WIS_bomversion where material_id=@code", new { code }));
                // InitStore2's positional arguments are the version id, the quantity 5, an empty
                // value, the version name and 1; its step grid arrives under updates.producePlan.
                string steps = admin.DirectMethod(page, "InitStore2", new object[] { bomver, "5", "", "V1", "1" }, new { pplannum1 = "5" })["updates"]["producePlan"].ToString();
                Assert.Contains("装配车间", steps);
                // Builds grid rows straight from the master steps, with the check flag turned into
                // the page's yes/no text and 4 as the quantity to dispatch now.
                var rows = DbHelper.Query("select process_code, process_name, hour, hourunit, if(ischeck=1,'是','否') as ischeck, '否' as isprepare, dept_name, 5 as pplan_num, 4 as nowpg_num, probill_id from WIS_processbill where bomver_id=@bomver", new { bomver });
                // Hidden fields the page reads on save: plan code, planned material, version, and
                // the material being dispatched.
                var hidden = new { pplannum1 = "5", _pplan_code = code, _jh_material_id = code, _jh_material_name = "派工产品", _bomver_id = bomver, _version = "V1", _pg_material_id = code, _pg_material_name = "派工产品" };
                Assert.Contains("工单生成成功", SiteClient.Messages(admin.DirectMethod(page, "save_click", new object[] { JsonConvert.SerializeObject(rows) }, hidden)));
                // Each step gets an order of the 4 requested, not the plan's 5, under the chosen
                // material and the step's department.
                Assert.Equal("10,4,机加车间;20,4,装配车间", string.Join(";", DbHelper.Query("select process_code, pg_num, dept_name from WIS_pg where pplan_id=@plan and pg_material_id=@code order by process_code", new { plan, code }).Rows.Cast<System.Data.DataRow>().Select(r => string.Join(",", r.ItemArray))));
            }
            finally
            {
                Drop(code);
            }
        }

        /// <summary>
        /// The overview page copies the master routing and BOM into plan-owned versions when a
        /// plan's detail is first opened.
        /// </summary>
        [Fact]
        public void PlanOverview_CopiesTheDefaultRoutingAndBomIntoThePlanOnFirstView()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string code = "JHD" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int plan = Plan(code);
            try
            {
                const string Page = "WIS/WIS_TaskDispatching.aspx";
                Assert.Contains(code, admin.Get(Page).Content.ReadAsStringAsync().Result);
                Assert.Contains("装配", (string)admin.DirectMethod(Page, "GetTaskDetail", new object[] { new { pplan_id = plan.ToString() } })["result"]);
                // The second GetTaskDetail call checks that reopening doesn't copy again: there
                // are still exactly 2 copied steps.
                admin.DirectMethod(Page, "GetTaskDetail", new object[] { new { pplan_id = plan.ToString() } });
                Assert.Equal(2, Convert.ToInt32(DbHelper.Scalar("select count(*) from WIS_proprocessbill b join WIS_proprocessversion v on v.proprover_id=b.proprover_id where v.pplan_code=@code", new { code })));
                // The task detail store is read by planned material and lists its BOM line.
                Assert.Contains("GB_6_Q235", admin.DirectEvent(Page, "StoreTaskDetail.Read", new { jhMaterialId = code })["data"].ToString());
                string bombill = Convert.ToString(DbHelper.Scalar("select b.bombill_id from WIS_bombill b join WIS_bomversion v on v.bomver_id=b.bomver_id where v.material_id=@code", new { code }));
                // GetBomTaskDetail is on a separate page and takes the plan together with a master
                // BOM line, returning that line's steps.
                Assert.Contains("下料", (string)admin.DirectMethod("WIS/WisTasDispatchings.aspx", "GetBomTaskDetail", new object[] { new { pplan_id = plan.ToString(), bombill_id = bombill } })["result"]);
                // The plan-owned BOM copy holds GB_6_Q235 with a level_num of 10.
                Assert.Equal("GB_6_Q235,10", string.Join(",", DbHelper.Query("select b.material_id, b.level_num from WIS_probombill b join WIS_probomversion v on v.probomver_id=b.probomver_id where v.pplan_code=@code", new { code }).Rows[0].ItemArray));
            }
            finally
            {
                Drop(code);
            }
        }

        /// <summary>
        /// Assigns part of a step's quantity to one worker through the detail page, with 5 planned
        /// and nothing assigned yet.
        /// </summary>
        [Fact]
        public void Assignment_DispatchesAQuantityToAPersonButNotMoreThanRemains()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string code = "JHD" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int plan = Plan(code);
            try
            {
                string bombill = Convert.ToString(DbHelper.Scalar("select b.bombill_id from WIS_bombill b join WIS_bomversion v on v.bomver_id=b.bomver_id where v.material_id=@code", new { code }));
                // The edit page opened for the master BOM line and the plan code shows the line's
                // steps.
                Assert.Contains("下料", admin.Get("WIS/WisEditTaskDispatchings.aspx?bombill_id=" + bombill + "&pplancode=" + code).Content.ReadAsStringAsync().Result);
                const string Detail = "WIS/WisEditTaskDetail.aspx?pplannum=5&singlenumold=0&PROCESSID=";
                // 6 against a plan of 5 with 0 already assigned is rejected before any row is
                // written.
                Assert.Contains("派工数量大于剩余数量", SiteClient.Messages(admin.DirectEvent(Detail, "Button1.Click", new { tfdSingleNumNew = "6", tfdZPuser = "张三" })));
                // 2 is within the remaining 5 and succeeds; this call also sends the worker's id.
                Assert.Contains("派工成功", SiteClient.Messages(admin.DirectEvent(Detail, "Button1.Click", new { tfdSingleNumNew = "2", tfdZPuser = "张三", tfdZPuserId = "6f1c2a3e-5b7d-4e8f-9a0b-1c2d3e4f5a01" })));
                // The only order under the plan has a "PG" code followed by digits, quantity 2 and
                // the chosen worker.
                Assert.Matches("^PG[0-9]+,2,张三$", string.Join(",", DbHelper.Query("select pg_code, pg_num, bg_username from WIS_pg where pplan_id=@plan", new { plan }).Rows[0].ItemArray));
            }
            finally
            {
                Drop(code);
            }
        }
    }
}
