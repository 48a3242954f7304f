/*
 * Integration tests cover the pad inspection pages (plan and order lists, step documents, defect
 * counts and measured values) and the material and product pickers. Pad logs in a new SiteClient
 * as a pad user. Order inserts a plan with one order that needs checking and returns its pg_id.
 * Tests post the pad's events and then check the WIS_check, WIS_ngdate, WIS_checkdetail and rework
 * rows in the database. Drop, or a test's own deletes in finally, remove the rows keyed by each
 * run's unique code, probill id or version.
 */
using System;
using System.Linq;
using ALSAREL.Component.Data;
using Newtonsoft.Json;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>Pad inspection and the material and product pickers.</summary>
    public class WisPadTests
    {
        /// <summary>
        /// Eight hex characters of a new GUID, used as a suffix for codes and versions.
        /// </summary>
        private static string Unique()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Registers the site client before the first login, then signs a fresh client in through
        /// the pad's own login event instead of SignedIn.
        /// </summary>
        private static SiteClient Pad()
        {
            SiteClient.EnsureRegistered();
            SiteClient pad = new SiteClient();
            pad.DirectEvent("WIS_pad/login.aspx", "btnLogin.Click", new { username = "zhangsan", password = "123456" });
            return pad;
        }

        /// <summary>A released plan with one order of a step that needs checking, made by 张三; the order's pg_id.</summary>
        private static string Order(string code, int probill)
        {
            // last_insert_id() inside the second insert takes the plan id from the first, so the
            // order joins its plan. The order has quantity 10, ischeck 1 and pgtype 0, the state
            // the inspection pages start from.
            DbHelper.Execute("insert into WIS_pplan (pplan_code, typeid, pplan_num, jh_material_name) values (@code, 2, 10, '检验件'); "
                + "insert into WIS_pg (pg_code, batch_code, pplan_id, pplan_code, pg_material_id, pg_material_name, probill_id, process_code, process_name, pg_num, ischeck, pgtype, bg_username, dept_name) "
                + "values (@code, @code, last_insert_id(), @code, 'CP-001', '检验件', @probill, '20', '装配', 10, 1, 0, '张三', '机加车间')", new { code, probill });
            return Convert.ToString(DbHelper.Scalar("select pg_id from WIS_pg where pg_code=@code", new { code }));
        }

        /// <summary>
        /// Removes defect, check and measurement rows through joins on the plan's orders before
        /// deleting those orders and the plan.
        /// </summary>
        private static void Drop(string code)
        {
            DbHelper.Execute("delete n from WIS_ngdate n join WIS_pg g on g.pg_id=n.pg_id where g.pplan_code=@code; delete c from WIS_check c join WIS_pg g on g.pg_id=c.pg_id where g.pplan_code=@code; "
                + "delete d from WIS_checkdetail d join WIS_pg g on g.pg_id=d.pg_id where g.pplan_code=@code; delete from WIS_pg where pplan_code=@code; delete from WIS_pplan where pplan_code=@code", new { code });
        }

        /// <summary>
        /// Besides the order, this test adds a default process file of type 1 for the step and an
        /// attachment pointing to it.
        /// </summary>
        [Fact]
        public void PadInspection_ListsPlansAndOrdersAndOpensTheStepDocument()
        {
            string code = "JY" + Unique(), file = Guid.NewGuid().ToString();
            // Random.Next excludes its upper bound, so the id is between 900000 and 999998, chosen
            // to avoid existing step ids.
            int probill = new Random().Next(900000, 999999);
            string pgId = Order(code, probill);
            // The attachment's OBJECT_ID joins the material, the step id and the new process
            // file's id, taken with last_insert_id() right after the file insert.
            DbHelper.Execute("insert into WIS_processfile (material_id, probill_id, typeid, isdefault) values ('CP-001', @probill, 1, 1); "
                + "insert into DMS_ATTACHMENT (FILE_ID, OBJECT_ID, OBJECT_TYPE, FILE_NAME, FILE_PATH) values (@file, concat('CP-001_probill', @probill, '_profid', last_insert_id()), 20, '图纸.pdf', 'wis')", new { probill, file });
            try
            {
                SiteClient pad = Pad();
                const string Page = "WIS_pad/Test.aspx?btnid=1";
                Assert.Contains(code, pad.Get(Page).Content.ReadAsStringAsync().Result);
                string plan = Convert.ToString(DbHelper.Scalar("select pplan_id from WIS_pplan where pplan_code=@code", new { code }));
                // Store.Read, given the plan id, fills the tpnlDeviceCareClassify panel with the
                // plan's orders.
                Assert.Contains(code, pad.DirectEvent(Page, "Store.Read", new { pplan = plan })["updates"]["tpnlDeviceCareClassify"].ToString());
                // For type 1 the event redirects to the file under /DMSFileRoot, built from
                // FILE_PATH, FILE_ID and the name's .pdf extension.
                Assert.Equal("/DMSFileRoot/wis/" + file + ".pdf", (string)pad.DirectEvent(Page, "tpnlDeviceCareClassify.Processfile", null, new { pgid = pgId, type = "1" })["redirect"]);
                // No type 2 file exists for the step, so the page shows a message instead of
                // redirecting.
                Assert.Contains("文档不存在", SiteClient.Messages(pad.DirectEvent(Page, "tpnlDeviceCareClassify.Processfile", null, new { pgid = pgId, type = "2" })));
            }
            finally
            {
                // The process file and attachment are not tied to the plan code, so they are
                // deleted here by id before Drop.
                DbHelper.Execute("delete from DMS_ATTACHMENT where FILE_ID=@file; delete from WIS_processfile where probill_id=@probill", new { file, probill });
                Drop(code);
            }
        }

        [Fact]
        public void PadCheckCounts_SaveTheCheckItsDefectsAndAReworkOrder()
        {
            string code = "JY" + Unique();
            // Step id 0 is passed because this test needs no step document or measurement items.
            string pgId = Order(code, 0);
            try
            {
                SiteClient pad = Pad();
                const string checknum = "10";
                string page = "WIS_pad/Wischecknum.aspx?btnid=1&pgdid=" + pgId + "&checknum=" + checknum;
                // The GET loads the page before its event is posted.
                pad.Get(page);
                // Reasons, their kinds and counts are posted as comma-separated lists, matched by
                // position; the save button comes back disabled.
                Assert.Contains("disabled", pad.DirectEvent(page, "btnsave.Click", new { check1 = checknum, DropDownList = "尺寸超差,划伤", DropDownList1 = "可返工,工废", num = "2,1" })["updates"]["btnsave"].ToString());
                // 10 checked with 2 + 1 defects gives 3 bad and 7 good; with btnid=1 the check's
                // typeid is 2.
                Assert.Equal("2,10,7,3,张三", string.Join(",", DbHelper.Query("select typeid, check_num, good_num, ng_num, check_username from WIS_check where pg_id=@pgId", new { pgId }).Rows[0].ItemArray));
                // Each reason gets its own defect row, with ng_typeid 1 for the first kind posted
                // and 2 for the second.
                Assert.Equal("1,尺寸超差,2;2,划伤,1", string.Join(";", DbHelper.Query("select ng_typeid, ng_reason, ng_num from WIS_ngdate where pg_id=@pgId order by ngdate_id", new { pgId }).Rows.Cast<System.Data.DataRow>().Select(r => string.Join(",", r.ItemArray))));
                // A rework order for the 2 reworkable items is created with pg_typeid 2, pgtype 0
                // and the original order's code in oldpg_code.
                Assert.Equal("2,2,0," + code, string.Join(",", DbHelper.Query("select pg_num, pg_typeid, pgtype, oldpg_code from WIS_pg where pplan_code=@code and pg_typeid=2", new { code }).Rows[0].ItemArray));
            }
            finally
            {
                Drop(code);
            }
        }

        [Fact]
        public void PadCheckCounts_RefuseMoreDefectsThanInspectedAndStopAtTheShortestList()
        {
            string code = "JY" + Unique();
            string pgId = Order(code, 0);
            try
            {
                SiteClient pad = Pad();
                const string checknum = "2";
                string page = "WIS_pad/Wischecknum.aspx?btnid=3&pgdid=" + pgId + "&checknum=" + checknum;
                pad.Get(page);
                // 3 defects against 2 checked is refused by a client script and writes no check
                // row.
                Assert.Contains("不良数不能超过质检数", (string)pad.DirectEvent(page, "btnsave.Click", new { check1 = checknum, DropDownList = "划伤", DropDownList1 = "工废", num = "3" })["script"]);
                Assert.Equal(0, Convert.ToInt32(DbHelper.Scalar("select count(*) from WIS_check where pg_id=@pgId", new { pgId })));
                // 数量比原因多一项：只按最短的列表计
                pad.DirectEvent(page, "btnsave.Click", new { check1 = checknum, DropDownList = "划伤", DropDownList1 = "工废", num = "1,1" });
                // With btnid=3 the check's typeid is 4.
                Assert.Equal("4,1,1", string.Join(",", DbHelper.Query("select typeid, good_num, ng_num from WIS_check where pg_id=@pgId", new { pgId }).Rows[0].ItemArray));
            }
            finally
            {
                Drop(code);
            }
        }

        [Fact]
        public void PadMeasuredValues_AreSavedPassingWithinTheLimits()
        {
            string code = "JY" + Unique();
            int probill = new Random().Next(900000, 999999);
            string pgId = Order(code, probill);
            // Two measurement items for the step: outer diameter 20 (19.9–20.1) and length 100
            // (99–101).
            DbHelper.Execute("insert into WIS_checkprocess (ckp_id, probill_id, typecode, typename, unit, stdvalue, big, small) values (concat(@code,'a'), @probill, '01', '外径', 'mm', 20, 20.1, 19.9), (concat(@code,'b'), @probill, '02', '长度', 'mm', 100, 101, 99)", new { code, probill });
            try
            {
                SiteClient pad = Pad();
                string page = "WIS_pad/WIScheckdetail.aspx?pgdid=" + pgId;
                Assert.Contains("外径", pad.Get(page).Content.ReadAsStringAsync().Result);
                // The page takes the full item rows, each with its measured result, as a JSON
                // string in the Values field.
                object[] rows = { new { ckp_id = code + "a", probill_id = probill.ToString(), typecode = "01", typename = "外径", unit = "mm", stdvalue = "20", big = "20.1", small = "19.9", note = "", result = "20.05", resultnote = "", xh = "1" },
                                  new { ckp_id = code + "b", probill_id = probill.ToString(), typecode = "02", typename = "长度", unit = "mm", stdvalue = "100", big = "101", small = "99", note = "", result = "101.5", resultnote = "超长", xh = "2" } };
                Assert.Contains("保存成功", SiteClient.Messages(pad.DirectEvent(page, "BtnSave.Click", new { txtpgdid = pgId }, new { Values = JsonConvert.SerializeObject(rows) })));
                // 20.05 lies within 19.9–20.1 and gets ck_type 1, while 101.5 is over 101 and gets
                // 0. Values come back with four decimals, ordered by seq.
                Assert.Equal("外径,20.0500,1;长度,101.5000,0", string.Join(";", DbHelper.Query("select typename, checkvalue, ck_type from WIS_checkdetail where pg_id=@pgId order by seq", new { pgId }).Rows.Cast<System.Data.DataRow>().Select(r => string.Join(",", r.ItemArray))));
            }
            finally
            {
                DbHelper.Execute("delete from WIS_checkprocess where probill_id=@probill", new { probill });
                Drop(code);
            }
        }

        /// <summary>
        /// The picker lists CP-001 but not the raw material GB_6_Q235.
        /// </summary>
        [Fact]
        public void MaterialPicker_ListsSelfMadeProducts()
        {
            string page = SiteClient.SignedIn("admin", "admin123").Get("WIS/MaterialList.aspx?levelid=null").Content.ReadAsStringAsync().Result;
            Assert.Contains("CP-001", page);
            Assert.DoesNotContain("GB_6_Q235", page);
        }

        /// <summary>
        /// A new version of CP-001 with BCP-001 already in its BOM is inserted for the component
        /// picker to exclude.
        /// </summary>
        [Fact]
        public void BomPickers_OfferTheComponentsLeftAndTheVersionedProducts()
        {
            string version = "V" + Unique();
            DbHelper.Execute("insert into WIS_bomversion (material_id, version) values ('CP-001', @version); insert into WIS_bombill (bomver_id, parent_id, material_id) values (last_insert_id(), 'CP-001', 'BCP-001')", new { version });
            try
            {
                SiteClient admin = SiteClient.SignedIn("admin", "admin123");
                string id = Convert.ToString(DbHelper.Scalar("select bomver_id from WIS_bomversion where version=@version", new { version }));
                // flag=1 with the version and parent asks for components that can still be added.
                string page = admin.Get("WIS/MaterialInList.aspx?flag=1&bomverid=" + id + "&materialid=CP-001&levelid=null").Content.ReadAsStringAsync().Result;
                // The '>' and '<' around the codes match only table cells, not other mentions in
                // the page.
                Assert.Contains(">GB_6_Q235<", page);
                // BCP-001, already in the version, and CP-001, the parent itself, are left out.
                Assert.DoesNotContain(">BCP-001<", page);
                Assert.DoesNotContain(">CP-001<", page);
                // The product list shows versioned products, so the new version name appears.
                Assert.Contains(version, SiteClient.SignedIn("admin", "admin123").Get("WIS/ProductList.aspx").Content.ReadAsStringAsync().Result);
            }
            finally
            {
                DbHelper.Execute("delete b from WIS_bombill b join WIS_bomversion v on v.bomver_id=b.bomver_id where v.version=@version; delete from WIS_bomversion where version=@version", new { version });
            }
        }
    }
}
