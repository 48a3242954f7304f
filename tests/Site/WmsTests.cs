/*
 * Drives the site's warehouse pages and JSON handlers as admin, then checks the results in the
 * database and, for notes sent on, in the external WMS through WmsOrder. NewCode makes unique
 * codes, NewNoteCode opens a blank edit page to read the code the server assigns, Handler posts
 * raw fields to a handler, and Stock sums inventory. A typical test creates a note under that
 * code, saves its lines as JSON, confirms or completes it, checks stock and sync state, then
 * deletes or restores what it changed. Several tests rely on seeded rows: warehouses 1 and 2,
 * materials GB_6_Q235, BCP-001 and CP-001, and the user ZHANGSAN.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using ALSAREL.Component.Data;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>Warehouse: warehouses, positions, units, storekeepers, receipt and outbound notes.</summary>
    public class WmsTests
    {
        /// <summary>
        /// Relative prefix shared by every warehouse page and handler path below.
        /// </summary>
        private const string Wms = "WMS/";

        private static string NewCode(string prefix)
        {
            // Prefix plus eight upper-case hex characters, for example "P-" plus "3FA9C2D1", so
            // each run adds rows that never clash with earlier ones.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        }

        private static int Count(string sql, object param = null)
        {
            // Convert accepts whatever numeric type the driver returns for count(*) or for a
            // single numeric column.
            return Convert.ToInt32(DbHelper.Scalar(sql, param));
        }

        private static double Stock(string materialId)
        {
            // Sums every inventory row of the material and gives 0 when there is none. This
            // differs from the single-row read in WmsSpecialTests, because seeded materials can
            // have several rows.
            return Convert.ToDouble(DbHelper.Scalar("select ifnull(sum(AMOUNT),0) from WMS_INVENTORY where MATERIAL_ID=@materialId", new { materialId }));
        }

        /// <summary>Posts an action to a JSON handler and returns its answer.</summary>
        private static string Handler(SiteClient user, string path, object fields)
        {
            // Blocks on the async read and returns the raw body. Callers either compare plain
            // answers such as "ok" or "exist", or parse the body as JSON themselves.
            return user.Raw(path, fields).Content.ReadAsStringAsync().Result;
        }

        /// <summary>Asks the external WMS (the WebServiceUrlWms setting) for an order.</summary>
        internal static JObject WmsOrder(string orderNo)
        {
            // Builds a GET from SiteClient.WmsUrl and reads the reply as UTF-8, because the
            // Chinese rule type codes are compared afterwards. Callers read fields under data.
            return JObject.Parse(new WebClient { Encoding = Encoding.UTF8 }.DownloadString(SiteClient.WmsUrl + "order/get?orderNo=" + orderNo));
        }

        /// <summary>A material known to the external WMS as a SKU.</summary>
        internal static string SyncedMaterial(SiteClient admin)
        {
            // Saves through the material edit page with a fixed code, so every call rewrites the
            // same material instead of adding another. The positional arguments follow that page's
            // Save parameters.
            admin.DirectMethod("BOM/MaterialEdit.aspx?sortid=100101", "Save", new object[] { "", "T-WMS-SKU", "入库钢板", "", "Q235B", "8mm", "1", "1", "1", "100101", "1", "张", "", "", "", "", "", "", "", "采购", "原材料", "钢板", "启用", "", "1", "0", "10" });
            return "T-WMS-SKU";
        }

        /// <summary>Opens a new note's edit page and reads the code it was given.</summary>
        private static string NewNoteCode(SiteClient user, string page, string field)
        {
            string html = user.Get(page).Content.ReadAsStringAsync().Result;
            // Takes the value attribute of the input whose name matches, and needs name to come
            // before value in the tag. If there is no match it returns an empty string, and the
            // callers' StartsWith checks then fail.
            return System.Text.RegularExpressions.Regex.Match(html, "name=\"" + field + "\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;
        }

        [Fact]
        public void Warehouses_AddListEditAndDisableThroughTheHandler()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string name = NewCode("库");
            const string url = Wms + "ashx/WmsStorageManagerService.ashx";
            // The code is "C" plus the unique name, so both the code and the name are new.
            Assert.Contains("添加成功", Handler(admin, url, new { action = "add", Warehouse_code = "C" + name, Warehouse_name = name, Warehouse_remark = "" }));
            JToken added = JArray.Parse(Handler(admin, url, new { action = "list" })).Single(w => (string)w["Warehouse_name"] == name);
            int id = (int)added["Warehouse_id"];
            Assert.Contains("修改成功", Handler(admin, url, new { action = "edit", id, editWarehouse_code = "C2", editWarehouse_name = name, editWarehouse_remark = "改" }));
            // Delete with enable=1 disables the warehouse: the default list hides it, but
            // isall=all still returns it with the edited remark.
            Assert.Equal("ok", Handler(admin, url, new { action = "delete", id, enable = 1 }));
            Assert.DoesNotContain(JArray.Parse(Handler(admin, url, new { action = "list" })), w => (int)w["Warehouse_id"] == id);
            Assert.Equal("改", (string)JArray.Parse(Handler(admin, url, new { action = "list", isall = "all" })).Single(w => (int)w["Warehouse_id"] == id)["Warehouse_remark"]);
            // Warehouse 1 holds seeded stock, so deleting it answers "exist" instead of "ok".
            Assert.Equal("exist", Handler(admin, url, new { action = "delete", id = 1, enable = 1 }));
        }

        [Fact]
        public void Positions_AddUniqueCodeEditListAndDisable()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string code = NewCode("P-");
            const string url = Wms + "WMSPosition/WmsPositionManagerService.ashx";
            // Positions belong to warehouse 2. Adding the same code to that warehouse again is
            // refused.
            Assert.Contains("添加成功", Handler(admin, url, new { action = "add", Position_code = code, Position_desr = "货架", Position_type = "货架", Position_capacity = "10", addtxtPosition_capacity_unit_id = "ZHANG", addPosition_remark = "", Warehouse_id = 2 }));
            Assert.Contains("已经存在", Handler(admin, url, new { action = "add", Position_code = code, Warehouse_id = 2 }));
            int id = (int)JArray.Parse(Handler(admin, url, new { action = "list", Warehouse_id = 2 })).Single(p => (string)p["Position_code"] == code)["Position_id"];
            Assert.Contains("修改成功", Handler(admin, url, new { action = "edit", Position_id = id, Position_code = code, Position_desr = "地堆", Position_type = "地堆", Position_capacity = "20", Position_capacity_unit_id = "TAI", Position_remark = "" }));
            Assert.Equal("TAI", (string)JObject.Parse(Handler(admin, url, new { action = "geteditinfo", Position_id = id }))["Position_capacity_unit_id"]);
            // listtojosn returns a tree in which the node with id 2 carries its positions under
            // children.
            Assert.NotNull(JArray.Parse(Handler(admin, url, new { action = "listtojosn" })).Single(w => (int)w["id"] == 2)["children"]);
            Assert.Equal("ok", Handler(admin, url, new { action = "delete", id, enable = 1 }));
            Assert.DoesNotContain(JArray.Parse(Handler(admin, url, new { action = "list", Warehouse_id = 2 })), p => (int)p["Position_id"] == id);
        }

        [Fact]
        public void Units_AddOnceEditDisableAndListSortedAsAsked()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string name = NewCode("U");
            const string url = Wms + "Unit/UnitSettingService.ashx";
            Assert.Contains("成功", Handler(admin, url, new { action = "add", UNIT_NAME = name, UNIT_DSCR = "d", UNIT_TYPE = "t" }));
            Assert.Contains("已经存在", Handler(admin, url, new { action = "add", UNIT_NAME = name }));
            // UNIT_ID equals the name given at add, so the edit targets the unit by that name.
            Assert.Contains("修改", Handler(admin, url, new { action = "edit", UNIT_ID = name, UNIT_NAME = name, UNIT_DSCR = "说明", UNIT_TYPE = "t" }));
            JObject page = JObject.Parse(Handler(admin, url, new { action = "list", rows = 100, page = 1, sort = "UNIT_ID", order = "desc" }));
            string[] ids = page["rows"].Select(u => (string)u["UNIT_ID"]).ToArray();
            // The rows must already come back ordered descending by UNIT_ID, compared without
            // regard to case, as asked through sort and order.
            Assert.Equal(ids.OrderByDescending(i => i, StringComparer.OrdinalIgnoreCase).ToArray(), ids);
            Assert.Equal("说明", (string)page["rows"].Single(u => (string)u["UNIT_ID"] == name)["UNIT_DSCR"]);
            Assert.Equal("ok", Handler(admin, url, new { action = "delete", id = name, enable = 1 }));
            Assert.Equal(0, Count("select count(*) from WELVALIA_UNIT where UNIT_ID=@name and enable=0", new { name }));
        }

        [Fact]
        public void StoreKeepers_SavedOncePerWarehouseListedAndDeleted()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string user = NewCode("K");
            string edit = Wms + "storeKeeperEdit.aspx?Warehouseid=2&WarehouseCode=WH2&Warehousename=x";
            object form = new { Warehouse_code = "WH2", hdWarehouseid = 2, personid = user, create_user = user, note = "n", hduserid = "admin" };
            // The first save returns true and the identical second save returns false, because a
            // user is stored only once per warehouse. The DirectEvent path then shows the
            // duplicate message, and exactly one row remains.
            Assert.True((bool)admin.DirectMethod(edit, "btnSave_Click", new object[0], form)["result"]);
            Assert.False((bool)admin.DirectMethod(edit, "btnSave_Click", new object[0], form)["result"]);
            Assert.Contains("已存在", SiteClient.Messages(admin.DirectEvent(edit, "btnSave.Click", form)));
            Assert.Equal(1, Count("select count(*) from WMS_KGY where user_id=@user", new { user }));

            // InitStoreKeeper for warehouse "2" renders the grid into the gpnl update, which must
            // contain the new keeper's kgy id.
            JObject list = admin.DirectMethod(Wms + "WMSStoreKeeper.aspx", "InitStoreKeeper", new object[] { "2" });
            string kgy = (string)DbHelper.Scalar("select kgy_id from WMS_KGY where user_id=@user", new { user });
            Assert.Contains(kgy, list["updates"]["gpnl"].ToString());
            admin.DirectMethod(Wms + "WMSStoreKeeper.aspx", "Delete", new object[] { kgy });
            Assert.Equal(0, Count("select count(*) from WMS_KGY where user_id=@user", new { user }));

            string other = NewCode("K");
            // The hduserid sent becomes create_userid, as checked next. The row is then removed
            // with plain SQL.
            admin.DirectEvent(edit, "btnSave.Click", new { Warehouse_code = "WH2", hdWarehouseid = 2, personid = other, create_user = other, note = "", hduserid = "admin" });
            Assert.Equal("admin", (string)DbHelper.Scalar("select create_userid from WMS_KGY where user_id=@other", new { other }));
            DbHelper.Execute("delete from WMS_KGY where user_id=@other", new { other });
        }

        [Fact]
        public void PurchaseReceipt_SavedConfirmedIntoStockPushedToTheWmsAndPrinted()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string material = SyncedMaterial(admin);
            // rkcode=0 opens a new note. rktype=1 is the purchase type that the list later filters
            // with hdtype "1".
            string edit = Wms + "Wms_RkStorageEdit.aspx?rkcode=0&rktype=1";
            string code = NewNoteCode(admin, edit, "txtrkcode");
            Assert.StartsWith("CGRK", code);
            Assert.False((bool)admin.DirectMethod(edit, "getWarehouse_name", new object[] { material }, new { IsEdit = "0" })["result"]);
            // A line with an empty P_ID is a new line. Its STORAGE_NUM of 4 is what confirmation
            // adds to stock and sends to the WMS.
            string lines = "[{\"P_ID\":\"\",\"MATERIAL_ID\":\"" + material + "\",\"MATERIAL_NAME\":\"入库钢板\",\"STORAGE_NUM\":\"4\",\"REMARK1\":\"\"}]";
            Assert.True((bool)admin.DirectMethod(edit, "Save", new object[] { lines }, new { txtrkcode = code, rkdate = DateTime.Today.ToString("yyyy-MM-dd"), txtcustmer = "供应商", personid = "ZHANGSAN", cg_user = "ZHANGSAN", hdtype = "1", txtrk_id = "" })["result"]);
            int rk = Convert.ToInt32(DbHelper.Scalar("select rk_id from wms_rkstorage where rkcode=@code", new { code }));

            // The list is filtered by hdtype over the range from the first of the month to today:
            // type 1 shows the note, type 3 does not.
            Assert.Contains(code, admin.DirectEvent(Wms + "Wms_RkStorage.aspx", "gpnrkStorageList.Read", new { hdtype = "1", dfStart = DateTime.Today.ToString("yyyy-MM-01"), dfEnd = DateTime.Today.ToString("yyyy-MM-dd") }).ToString());
            Assert.DoesNotContain(code, admin.DirectEvent(Wms + "Wms_RkStorage.aspx", "gpnrkStorageList.Read", new { hdtype = "3", dfStart = DateTime.Today.ToString("yyyy-MM-01"), dfEnd = DateTime.Today.ToString("yyyy-MM-dd") }).ToString());

            // The synced material is shared across tests and may already hold stock, so the check
            // is relative to this reading.
            double before = Stock(material);
            // The first setRkStatus confirms the note, returns 1 and adds 4. The second returns 0
            // and leaves stock unchanged, so a note is never booked twice.
            Assert.Equal(1, (int)admin.DirectMethod(Wms + "Wms_RkStorage.aspx", "setRkStatus", new object[] { rk }, new { hdtype = "1" })["result"]);
            Assert.Equal(before + 4, Stock(material));
            Assert.Equal(0, (int)admin.DirectMethod(Wms + "Wms_RkStorage.aspx", "setRkStatus", new object[] { rk }, new { hdtype = "1" })["result"]);
            Assert.Equal(before + 4, Stock(material));

            // After confirmation SYNC_STATUS is "2", and the WMS holds the order with its rule
            // type and a quantity of 4.
            Assert.Equal("2", (string)DbHelper.Scalar("select SYNC_STATUS from wms_rkstorage where rk_id=@rk", new { rk }));
            JObject order = WmsOrder(code);
            Assert.Equal("半成品采购入库", (string)order["data"]["orderRuleTypeCode"]);
            Assert.Equal(4, (int)order["data"]["detailList"][0]["qty"]);

            // The print page fills elements marked with data-parameter, so the supplier appears as
            // the text of the gys element.
            string print = admin.Get(Wms + "Wms_RkStoragePrint.aspx?rk_code=" + code + "&rk_id=" + rk).Content.ReadAsStringAsync().Result;
            Assert.Contains("data-parameter=\"gys\">供应商<", print);
            Assert.Contains("入库钢板", print);
            // Deleting the note also removes its WMS_STORAGE lines.
            admin.DirectMethod(Wms + "Wms_RkStorage.aspx", "DeleteStorage", new object[] { rk });
            Assert.Equal(0, Count("select count(*) from WMS_STORAGE where ORDER_ID=@code", new { code }));
        }

        [Fact]
        public void ReturnAndOtherReceipts_KeepTheirOwnLists()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            // rktype=3 gives WLTK codes, while the separate other-receipt page gives QTRK codes.
            string returned = NewNoteCode(admin, Wms + "Wms_RkStorageEdit.aspx?rkcode=0&rktype=3", "txtrkcode");
            string other = NewNoteCode(admin, Wms + "Wms_OtherRkStorageEdit.aspx?rkcode=0", "txtrkcode");
            Assert.StartsWith("WLTK", returned);
            Assert.StartsWith("QTRK", other);
            string lines = "[{\"P_ID\":\"\",\"MATERIAL_ID\":\"GB_6_Q235\",\"MATERIAL_NAME\":\"钢板\",\"STORAGE_NUM\":\"1\",\"REMARK1\":\"\"}]";
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            admin.DirectMethod(Wms + "Wms_RkStorageEdit.aspx", "Save", new object[] { lines }, new { txtrkcode = returned, rkdate = today, hdtype = "3", txtrk_id = "" });
            admin.DirectMethod(Wms + "Wms_OtherRkStorageEdit.aspx", "Save", new object[] { lines }, new { txtrkcode = other, rkdate = today, txtrk_id = "" });

            // The same range, with hdtype 3, goes to both list pages, and each must show only its
            // own kind of note.
            object range = new { hdtype = "3", dfStart = DateTime.Today.ToString("yyyy-MM-01"), dfEnd = today };
            string returns = admin.DirectEvent(Wms + "Wms_RkStorage.aspx", "gpnrkStorageList.Read", range).ToString();
            string others = admin.DirectEvent(Wms + "Wms_OtherRkStorage.aspx", "gpnrkStorageList.Read", range).ToString();
            Assert.Contains(returned, returns);
            Assert.DoesNotContain(other, returns);
            Assert.Contains(other, others);
            Assert.DoesNotContain(returned, others);
            // The unconfirmed notes and their lines are removed directly with SQL.
            DbHelper.Execute("delete from WMS_STORAGE where ORDER_ID in (@returned, @other); delete from wms_rkstorage where rkcode in (@returned, @other)", new { returned, other });
        }

        [Fact]
        public void ProductOutbound_SavesEveryLineTakesStockOnConfirmAndDeletesItsLines()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            // ck_id=0 opens a new outbound note.
            string edit = Wms + "Wms_CkStorageEdit.aspx?ck_id=0";
            string code = NewNoteCode(admin, edit, "txtckcode");
            Assert.StartsWith("CPCK", code);
            double stock = Stock("GB_6_Q235");
            // IsEnough returns the available stock as its result. Both sides are compared as
            // decimal values.
            Assert.Equal((decimal)stock, (decimal)admin.DirectMethod(edit, "IsEnough", new object[] { "GB_6_Q235", "2" })["result"]);
            string lines = "[{\"MATERIAL_ID\":\"GB_6_Q235\",\"MATERIAL_NAME\":\"钢板\",\"OUTBOUND_NUM\":\"2\"},{\"MATERIAL_ID\":\"BCP-001\",\"MATERIAL_NAME\":\"筒体\",\"OUTBOUND_NUM\":\"1\"}]";
            object form = new { txtckcode = code, creatuserid = "admin", ckdate = DateTime.Today.ToString("yyyy-MM-dd"), txtcustmer = "客户", personid = "6f1c2a3e-5b7d-4e8f-9a0b-1c2d3e4f5a01", cg_user = "张三", IsEdit = "0" };
            // Without the person fields, Save is refused with a message about the recipient.
            Assert.Contains("领用人不能空", SiteClient.Messages(admin.DirectMethod(edit, "Save", new object[] { lines }, new { txtckcode = code, IsEdit = "0" })));
            Assert.True((bool)admin.DirectMethod(edit, "Save", new object[] { lines }, form)["result"]);
            // Both lines are stored, including the BCP-001 line.
            Assert.Equal(2, Count("select count(*) from WMS_OUTBOUND where ORDER_ID=@code", new { code }));
            int ck = Convert.ToInt32(DbHelper.Scalar("select ck_id from wms_ckstorage where ckcode=@code", new { code }));

            // Confirmation returns 1 and takes the 2 units of GB_6_Q235 out of stock.
            Assert.Equal(1, (int)admin.DirectMethod(Wms + "Wms_CkStorage.aspx", "setRkStatus", new object[] { ck })["result"]);
            Assert.Equal(stock - 2, Stock("GB_6_Q235"));
            string print = admin.Get(Wms + "Wms_CkStoragePrint.aspx?ck_id=" + ck).Content.ReadAsStringAsync().Result;
            Assert.Contains("data-parameter=\"cg_user\">张三<", print);
            Assert.Contains("筒体", print);

            admin.DirectMethod(Wms + "Wms_CkStorage.aspx", "Delete", new object[] { "[{\"ck_id\":\"" + ck + "\"}]" }, new { dfStart = DateTime.Today.ToString("yyyy-MM-01"), dfEnd = DateTime.Today.ToString("yyyy-MM-dd") });
            Assert.Equal(0, Count("select count(*) from WMS_OUTBOUND where ORDER_ID=@code", new { code }));
            Assert.Equal(0, Count("select count(*) from wms_ckstorage where ck_id=@ck", new { ck }));
            // Puts the seeded stock back by hand: 2 onto the GB_6_Q235 row with the lowest P_ID,
            // and 1 onto BCP-001, matching the two saved lines.
            DbHelper.Execute("update WMS_INVENTORY set AMOUNT=AMOUNT+2 where MATERIAL_ID='GB_6_Q235' order by P_ID limit 1; update WMS_INVENTORY set AMOUNT=AMOUNT+1 where MATERIAL_ID='BCP-001'");
        }

        [Fact]
        public void OtherOutbound_SavedListedAndDeletedWithItsLines()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string code = NewNoteCode(admin, Wms + "Wms_OtherCkStorageEdit.aspx?ck_id=0", "txtckcode");
            Assert.StartsWith("QTCK", code);
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            Assert.True((bool)admin.DirectMethod(Wms + "Wms_OtherCkStorageEdit.aspx", "Save", new object[] { "[{\"MATERIAL_ID\":\"GB_6_Q235\",\"MATERIAL_NAME\":\"钢板\",\"OUTBOUND_NUM\":\"1\"}]" },
                new { txtckcode = code, creatuserid = "admin", ckdate = today, personid = "ZHANGSAN", cg_user = "张三", IsEdit = "0" })["result"]);
            // Other-outbound notes are stored with cktype=3, which this lookup requires.
            int ck = Convert.ToInt32(DbHelper.Scalar("select ck_id from wms_ckstorage where ckcode=@code and cktype=3", new { code }));
            Assert.Contains(code, admin.DirectEvent(Wms + "Wms_OtherCkStorage.aspx", "gpnckStorageList.Read", new { dfStart = DateTime.Today.ToString("yyyy-MM-01"), dfEnd = today }).ToString());
            // Delete takes a JSON array of objects carrying ck_id.
            admin.DirectMethod(Wms + "Wms_OtherCkStorage.aspx", "Delete", new object[] { "[{\"ck_id\":\"" + ck + "\"}]" }, new { dfStart = DateTime.Today.ToString("yyyy-MM-01"), dfEnd = today });
            Assert.Equal(0, Count("select count(*) from WMS_OUTBOUND where ORDER_ID=@code", new { code }));
        }
    
        [Fact]
        public void ProductionReceipt_OnlyOfTheLastProcessPushedToTheWmsAndCancelledThereToo()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string material = SyncedMaterial(admin);
            string plan = NewCode("PP");
            // Two work orders of one plan: process 1 (plan-1) and process 2 (plan-2). Only plan-2,
            // the last process, can be received.
            DbHelper.Execute("insert into WIS_pg (pg_code, pplan_code, process_code, process_name, pg_material_id, pg_material_name, pg_num, pg_time) values "
                + "(concat(@plan,'-1'), @plan, '1', '下料', @material, '入库钢板', 3, now()), (concat(@plan,'-2'), @plan, '2', '焊接', @material, '入库钢板', 3, now())", new { plan, material });
            // The finally block removes the seeded work orders even when an assertion fails.
            try
            {
                const string page = Wms + "ProductionRK.aspx";
                // LoadData refuses plan-1 because it is not the last process, and loads plan-2
                // into the pgcode field.
                Assert.Contains("不是最后工序", SiteClient.Messages(admin.DirectMethod(page, "LoadData", new object[] { plan + "-1" })));
                Assert.Contains(plan + "-2", admin.DirectMethod(page, "LoadData", new object[] { plan + "-2" })["updates"]["pgcode"].ToString());
                int pg = Convert.ToInt32(DbHelper.Scalar("select pg_id from WIS_pg where pg_code=concat(@plan,'-2')", new { plan }));
                // can_store_num of 3 equals the seeded pg_num.
                string row = "{\"pg_id\":\"" + pg + "\",\"pg_material_id\":\"" + material + "\",\"pg_material_name\":\"入库钢板\",\"can_store_num\":\"3\"}";
                object form = new { kgid = "admin", rkid = "admin", txtrktime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), dfStart = DateTime.Today.ToString("yyyy-MM-01"), dfEnd = DateTime.Today.ToString("yyyy-MM-dd") };
                Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(page, "save", new object[] { row }, form)));
                // Production receipts are stored with rktype=2 and linked to the work order by
                // pg_id.
                string code = (string)DbHelper.Scalar("select rkcode from wms_rkstorage where rktype=2 and pg_id=@pg", new { pg });
                Assert.StartsWith("SCRK", code);
                Assert.Equal("2", (string)DbHelper.Scalar("select SYNC_STATUS from wms_rkstorage where rkcode=@code", new { code }));
                Assert.Equal("半成品生产报工", (string)WmsOrder(code)["data"]["orderRuleTypeCode"]);
                // After saving, the work order no longer appears in the page's list of orders
                // still to receive.
                Assert.DoesNotContain(plan + "-2", admin.DirectEvent(page, "Store1.Read").ToString());

                // setComplete withdraws the receipt: it returns 1, the WMS order becomes cancelled
                // and the lines are deleted. A second call returns -1.
                Assert.Equal(1, (int)admin.DirectMethod(page, "setComplete", new object[] { code }, form)["result"]);
                Assert.Equal("cancelled", (string)WmsOrder(code)["data"]["status"]);
                Assert.Equal(0, Count("select count(*) from WMS_STORAGE where ORDER_ID=@code", new { code }));
                Assert.Equal(-1, (int)admin.DirectMethod(page, "setComplete", new object[] { code }, form)["result"]);
            }
            finally
            {
                DbHelper.Execute("delete from WIS_pg where pplan_code=@plan", new { plan });
            }
        }
    
        [Fact]
        public void Requisition_IssueAndReturnKeepTheCountsArePushedListedAndWithdrawn()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string material = SyncedMaterial(admin);
            string apply = NewCode("AP");
            // A requisition for pg_num 2 with one line: total_num 4, current_num 4, applied_num 0.
            DbHelper.Execute("insert into WMS_ApplyMaterial (GUID, status, pplan_code, pg_material_id, pg_material_name, pg_num, create_time) values (@apply, 0, 'PP', 'CP-001', '换热器', 2, now()); "
                + "insert into WMS_ApplyMaterialList (Guid, Parent_Guid, material_id, material_name, total_num, current_num, applied_num) values (concat(@apply,'-1'), @apply, @material, '入库钢板', 4, 4, 0)", new { apply, material });
            string query = "?parent_guid=" + apply + "&pg_num=2";
            Assert.Contains(apply, admin.DirectEvent(Wms + "GettingMaterial.aspx", "store.Read", new { startDt1 = DateTime.Today.ToString("yyyy-MM-dd"), endDt1 = DateTime.Today.ToString("yyyy-MM-dd"), cbxMaterialType = "" }).ToString());
            // With ApplySetNum 1 the suggested apply_num is 2.0, that is total_num 4 spread over
            // pg_num 2.
            Assert.Equal(2.0, (double)admin.DirectEvent(Wms + "GettingMaterialApply.aspx" + query, "store.Read", new { ApplySetNum = "1" })["data"][0]["apply_num"]);

            // Builds a one-row JSON line from current, applied and requested amounts.
            // INVENTORY_NUM is fixed at 100, so stock never limits these checks.
            Func<int, int, int, string> line = (current, applied, num) => "[{\"Guid\":\"" + apply + "-1\",\"material_id\":\"" + material + "\",\"material_name\":\"入库钢板\",\"INVENTORY_NUM\":\"100\",\"current_num\":\""
                + current + "\",\"applied_num\":\"" + applied + "\",\"apply_num\":\"" + num + "\"}]";
            // Requesting 5 against a current_num of 4 is refused. Requesting 3 succeeds and leaves
            // 4 - 3 = 1.
            Assert.Contains("不能大于可领料数", SiteClient.Messages(admin.DirectMethod(Wms + "GettingMaterialApply.aspx" + query, "save", new object[] { line(4, 0, 5) }, new { apply_person = "张三", parent_guid = apply })));
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(Wms + "GettingMaterialApply.aspx" + query, "save", new object[] { line(4, 0, 3) }, new { apply_person = "张三", personid = "张三", parent_guid = apply })));
            Assert.Equal(1.0, Convert.ToDouble(DbHelper.Scalar("select current_num from WMS_ApplyMaterialList where Parent_Guid=@apply", new { apply })));
            // The issue is written to WMS_OUTBOUND with its WMS order number, which starts with
            // LLCK and has kind outbound in the WMS.
            string issue = (string)DbHelper.Scalar("select WMS_ORDER_NO from WMS_OUTBOUND where parent_GUID=@apply", new { apply });
            Assert.StartsWith("LLCK", issue);
            Assert.Equal("outbound", (string)WmsOrder(issue)["data"]["kind"]);

            // Returning 4 after 3 were issued is refused. Returning 1 succeeds, so applied_num
            // goes from 3 to 2.
            Assert.Contains("不能大于领料数", SiteClient.Messages(admin.DirectMethod(Wms + "GettingMaterialGiveback.aspx" + query, "save", new object[] { line(1, 3, 4) }, new { apply_person = "张三", parent_guid = apply })));
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(Wms + "GettingMaterialGiveback.aspx" + query, "save", new object[] { line(1, 3, 1) }, new { apply_person = "张三", personid = "张三", parent_guid = apply })));
            Assert.Equal(2.0, Convert.ToDouble(DbHelper.Scalar("select applied_num from WMS_ApplyMaterialList where Parent_Guid=@apply", new { apply })));
            // The return is written to WMS_STORAGE and has SYNC_STATUS "2".
            string giveback = (string)DbHelper.Scalar("select WMS_ORDER_NO from WMS_STORAGE where parent_GUID=@apply", new { apply });
            Assert.Equal("2", (string)DbHelper.Scalar("select SYNC_STATUS from WMS_STORAGE where parent_GUID=@apply", new { apply }));

            string records = admin.DirectEvent(Wms + "GettingMaterialRecord.aspx" + query, "store.Read").ToString();
            Assert.Contains(issue, records);
            Assert.Contains(giveback, records);
            // Withdrawing the issue returns 1 and cancels it in the WMS. Withdrawing the return
            // returns 1 the first time and -1 on repeat.
            Assert.Equal(1, (int)admin.DirectMethod(Wms + "GettingMaterialRecord.aspx" + query, "setComplete", new object[] { issue })["result"]);
            Assert.Equal("cancelled", (string)WmsOrder(issue)["data"]["status"]);
            Assert.Equal(1, (int)admin.DirectMethod(Wms + "GettingMaterialRecord.aspx" + query, "setComplete", new object[] { giveback })["result"]);
            Assert.Equal(-1, (int)admin.DirectMethod(Wms + "GettingMaterialRecord.aspx" + query, "setComplete", new object[] { giveback })["result"]);

            // Completing the requisition sets its status to 1, read here through Count as a single
            // scalar.
            admin.DirectMethod(Wms + "GettingMaterial.aspx", "setComplete", new object[] { apply });
            Assert.Equal(1, Count("select status from WMS_ApplyMaterial where GUID=@apply", new { apply }));
        }
    
        [Fact]
        public void PickList_IssuesAgainstAWorkOrdersRequisitionListsAndPrints()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string plan = NewCode("PP");
            // Seeds a work order, a pick list keyed by the plan code and linked by pg_id, and one
            // pick line of 6 GB_6_Q235 with sl_num and ll_num both 6.
            DbHelper.Execute("insert into WIS_pg (pg_code, pplan_code, process_code, process_name, pg_material_id, pg_material_name, pg_num, pg_time, pg_username) values (@plan, @plan, '1', '下料', 'CP-001', '换热器', 2, now(), '张三'); "
                + "insert into WIS_ll (ll_id, ll_code, pg_id, ll_date, ll_userid) select @plan, @plan, pg_id, now(), 'ZHANGSAN' from WIS_pg where pg_code=@plan; "
                + "insert into WIS_llm (llm_id, ll_id, material_id, sl_num, ll_num) values (concat(@plan,'-1'), @plan, 'GB_6_Q235', 6, 6)", new { plan });
            try
            {
                JObject orders = admin.DirectMethod(Wms + "Wms_Lldck.aspx", "GetPgData", new object[0], new { txtCode1 = plan });
                Assert.Contains(plan, orders["updates"]["gpnl"].ToString());
                int pg = Convert.ToInt32(DbHelper.Scalar("select pg_id from WIS_pg where pg_code=@plan", new { plan }));
                // The issue page takes its context from the query string. ll_userid and
                // userinfo_username are left empty.
                string page = Wms + "Wms_LldckChuku.aspx?flag=1&pg_code=" + plan + "&ll_id=" + plan + "&ll_userid=&ll_code=" + plan + "&pg_id=" + pg + "&ll_date=" + DateTime.Today.ToString("yyyy-MM-dd") + "&userinfo_username=";
                string code = NewNoteCode(admin, page, "txtckcode");
                Assert.StartsWith("LLCK", code);
                // Two lines are sent: 2 against the seeded pick line and 0 against a line with
                // llm_id "x". Only the nonzero line becomes an outbound row.
                admin.DirectMethod(page, "save_click", new object[] { "[{\"llm_id\":\"" + plan + "-1\",\"MATERIAL_ID\":\"GB_6_Q235\",\"MATERIAL_NAME\":\"钢板\",\"bcck\":\"2\"},{\"llm_id\":\"x\",\"MATERIAL_ID\":\"BCP-001\",\"MATERIAL_NAME\":\"筒体\",\"bcck\":\"0\"}]" }, new { txtckcode = code });
                Assert.Equal(1, Count("select count(*) from WMS_OUTBOUND where ORDER_ID=@code", new { code }));
                // The pick line reads 6 requested, 2 out and 6 - 2 = 4 remaining.
                Assert.Equal("6,2,4", string.Join(",", admin.DirectEvent(page, "Store1.Read", new { })["data"].Select(r => (string)r["sqnum"] + "," + r["out_num"] + "," + r["current_num"])));

                string today = DateTime.Today.ToString("yyyy-MM-dd");
                Assert.Contains(code, admin.DirectMethod(Wms + "Wms_Lldck.aspx", "GetloadData", new object[0], new { dfStart1 = today, dfStart2 = today })["updates"]["gpnl1"].ToString());
                // %7C is "|", which the print page expects before each code. With a note code, the
                // Pgddy1 table's first data row starts with that code; with an empty note code,
                // the pgdata table is still rendered.
                string print = admin.Get(Wms + "Wms_LldckPrint.aspx?_txtpg_code=%7C" + plan + "&_txtckcode=%7C" + code).Content.ReadAsStringAsync().Result;
                Assert.Contains("data-table=\"Pgddy1\"><tr><th>ckcode</th><th>MATERIAL_ID</th><th>MATERIAL_NAME</th><th>OUTBOUND_NUM</th><th>OUTBOUND_DATE</th></tr><tr><td>" + code, print);
                Assert.Contains("data-table=\"pgdata\"", admin.Get(Wms + "Wms_LldckPrint.aspx?_txtpg_code=%7C" + plan + "&_txtckcode=").Content.ReadAsStringAsync().Result);
            }
            finally
            {
                // Removes the seeded work order, pick list and pick line whatever the test
                // outcome.
                DbHelper.Execute("delete from WIS_pg where pg_code=@plan; delete from WIS_llm where ll_id=@plan; delete from WIS_ll where ll_id=@plan", new { plan });
            }
        }
    }
}
