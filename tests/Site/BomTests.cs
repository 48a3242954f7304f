/*
 * Exercises the site's BOM pages end to end through a signed-in SiteClient: it calls page direct
 * methods and direct events, then checks both the JSON answer and the rows that DbHelper reads
 * back. Each test makes its own rows under random ids from NewId. It drives save, list, tree,
 * export, import or delete, and a finally block removes the rows it added, so repeated runs
 * neither collide nor leave data behind. Many assertions rely on seeded data: category 100101
 * under 100100 under root 100000, materials CP-001 and GB_6_Q235, sections S01 and S02, and
 * version V1. A few tests call bllMaterial and bllMaterialBill directly to build trees or stock
 * before the pages read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using ALSAREL.Component.Data;
using ALSAREL.Core.Bussiness;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>Materials, categories, BOM structure, sections and processes.</summary>
    public class BomTests
    {
        /// <summary>
        /// Folder of the pages under test, put in front of every page name.
        /// </summary>
        private const string Bom = "BOM/";

        /// <summary>
        /// Takes the first 8 characters of a fresh GUID in "N" format, which has no dashes, so they
        /// are all hex digits, then upper-cases them after the prefix. For example, "T-" gives an
        /// id like "T-3F9A0C1B". Fresh ids keep reruns clear of the pages' duplicate-id checks.
        /// </summary>
        private static string NewId(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        }

        /// <summary>
        /// Convert.ToInt32 accepts whatever numeric type the provider returns for count(*), so
        /// callers can compare the result with plain ints.
        /// </summary>
        private static int Count(string sql, object param = null)
        {
            return Convert.ToInt32(DbHelper.Scalar(sql, param));
        }

        /// <summary>The 27 values MaterialEdit.Save takes, for a material of category 100101 in warehouse 1.</summary>
        private static object[] MaterialForm(string id, string name)
        {
            // The order must match Save's parameter list, so moving one slot shifts every later
            // value. Only the id and name vary. Spec 8mm and category 100101 stay fixed because
            // the list, filter and export tests depend on them.
            return new object[] { "", id, name, "", "Q235B", "8mm", "1", "1", "1", "100101", "1", "张", "", "", "", "", "", "", "", "采购", "原材料", "钢板", "启用", "", "1", "0", "10" };
        }

        [Fact]
        public void MaterialEdit_SavesMaterialAndPushesItsSkuToTheWms()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string id = NewId("T-");
            try
            {
                // The sortid in the query string names the category the new material is saved
                // under.
                JObject answer = admin.DirectMethod(Bom + "MaterialEdit.aspx?sortid=100101", "Save", MaterialForm(id, "测试钢板"));

                Assert.Equal(id, (string)answer["result"]);
                Assert.Contains("保存成功", SiteClient.Messages(answer));
                // The sync column the save writes is expected to read "2" once the SKU push has
                // run.
                Assert.Equal("2", (string)DbHelper.Scalar("select SYNC_STATUS from BOM_MATERIAL where MATERIAL_ID=@id", new { id }));
                // Asks the WMS service directly for the SKU by code. The UTF8 encoding lets the
                // Chinese name compare equal.
                JObject sku = JObject.Parse(new WebClient { Encoding = System.Text.Encoding.UTF8 }.DownloadString(SiteClient.WmsUrl + "sku/get?skuCode=" + id));
                Assert.Equal("测试钢板", (string)sku["data"]["skuName"]);

                // Saving again with the same id and no Flag is treated as a new record, so the
                // page reports the id as already taken and changes nothing.
                JObject again = admin.DirectMethod(Bom + "MaterialEdit.aspx", "Save", MaterialForm(id, "改名"));
                Assert.Contains("该物料ID已经存在", SiteClient.Messages(again));
                // Flag=2 is sent both in the query string and as the FLAG form field, and the save
                // then updates the existing row; the name check below proves it.
                admin.DirectMethod(Bom + "MaterialEdit.aspx?Flag=2&MaterialID=" + id, "Save", MaterialForm(id, "改名"), new { FLAG = "2" });
                Assert.Equal("改名", (string)DbHelper.Scalar("select MATERIAL_NAME from BOM_MATERIAL where MATERIAL_ID=@id", new { id }));
            }
            finally
            {
                DbHelper.Execute("delete from BOM_MATERIAL where MATERIAL_ID=@id", new { id });
            }
        }

        [Fact]
        public void MaterialList_PagesACategoryWithItsSubcategoriesExportsAndDeletes()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string id = NewId("T-");
            // This material is created outside any try block, so the Delete step at the end of the
            // test is what removes it.
            admin.DirectMethod(Bom + "MaterialEdit.aspx", "Save", MaterialForm(id, "列表钢板"));

            // The material sits in 100101, yet reading parent category 100100 finds it, so the
            // list includes subcategories. tfp1 filters by id and tfp2 by part of the name; start
            // and limit page the rows.
            JObject read = admin.DirectEvent(Bom + "MaterialList.aspx?ID=BOM_MATERIAL", "Store.Read", new { currentSort = "100100", tfp1 = id, tfp2 = "列表", start = 0, limit = 20 });
            Assert.Equal(new[] { id }, read["data"].Select(r => (string)r["MATERIAL_ID"]));
            // Under root 100000 the same id filter returns nothing, so the search does not reach
            // 100101 from the root.
            JObject root = admin.DirectEvent(Bom + "MaterialList.aspx", "Store.Read", new { currentSort = "100000", tfp1 = id });
            Assert.Empty(root["data"]);
            // filterheader is a JSON column filter. The form stored SPEC_DSCR 8mm, so 8mm matches
            // one row and 9mm matches none.
            Assert.Equal(1, admin.DirectEvent(Bom + "MaterialList.aspx", "Store.Read", new { currentSort = "100100", tfp1 = id }, new { filterheader = "{\"SPEC_DSCR\":\"8mm\"}" })["data"].Count());
            Assert.Empty(admin.DirectEvent(Bom + "MaterialList.aspx", "Store.Read", new { currentSort = "100100", tfp1 = id }, new { filterheader = "{\"SPEC_DSCR\":\"9mm\"}" })["data"]);

            // A Store.Submit event sent as a raw post returns the category's rows as an Excel
            // download rather than JSON.
            HttpResponseMessage xls = admin.Raw(Bom + "MaterialList.aspx", new { __DirectEvent = "Store.Submit", currentSort = "100100" });
            Assert.Equal("application/vnd.ms-excel", xls.Content.Headers.ContentType.MediaType);
            Assert.Contains(id, xls.Content.ReadAsStringAsync().Result);

            // Delete takes the selected grid rows as a JSON array keyed by MATERIAL_ID.
            JObject deleted = admin.DirectMethod(Bom + "MaterialList.aspx", "Delete", new object[] { "[{\"MATERIAL_ID\":\"" + id + "\"}]" });
            Assert.Contains("删除成功", SiteClient.Messages(deleted));
            Assert.Equal(0, Count("select count(*) from BOM_MATERIAL where MATERIAL_ID=@id", new { id }));
        }

        [Fact]
        public void MaterialSort_SavesACategoryAndRefusesToDeleteOneWithChildren()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string parent = NewId("S"), child = NewId("S");
            try
            {
                // The category fields come from the form values, not the argument array. An empty
                // cbxMaterialSort files the new category under root 100000, as the next assertion
                // checks.
                JObject saved = admin.DirectMethod(Bom + "MaterialSortEdit.aspx", "Save", new object[] { "1", "", "", "", "", "", "" },
                    new { tfdSortID = parent, tfdSortName = "测试分类", tfdSortDscr = "测试", tfdSortCode = "CS", cbxMaterialSort = "" });
                Assert.True((bool)saved["result"]);
                Assert.Equal("100000", (string)DbHelper.Scalar("select PARENT_ID from BOM_MATERIAL_SORT where SORT_ID=@parent", new { parent }));
                // cbxMaterialSort set to the new category makes this one its child.
                admin.DirectMethod(Bom + "MaterialSortEdit.aspx", "Save", new object[] { "1", "", "", "", "", "", "" },
                    new { tfdSortID = child, tfdSortName = "子分类", cbxMaterialSort = parent });

                // While a child exists, deleteSort refuses with a message and leaves the parent
                // row in place.
                JObject refused = admin.DirectMethod(Bom + "MaterialSort.aspx", "deleteSort", new object[] { parent });
                Assert.Contains("请先删除子分类", SiteClient.Messages(refused));
                Assert.Equal(1, Count("select count(*) from BOM_MATERIAL_SORT where SORT_ID=@parent", new { parent }));

                // Once the child is gone, the same call succeeds; the finally block then removes
                // the parent along with any leftovers.
                admin.DirectMethod(Bom + "MaterialSort.aspx", "deleteSort", new object[] { child });
                Assert.Equal(0, Count("select count(*) from BOM_MATERIAL_SORT where SORT_ID=@child", new { child }));
                // GetGrid returns the values of attribute SPEC1 for the category held in hdSortID.
                // 6mm belongs to 100101, and PN16 appears only in the 100102 flange data used
                // later, so its absence shows the list is limited to the category.
                string values = (string)admin.DirectMethod(Bom + "MaterialSort.aspx", "GetGrid", new object[] { new { id = "SPEC1" } }, new { hdSortID = "100101" })["result"];
                Assert.Contains("6mm", values);
                Assert.DoesNotContain("PN16", values);
            }
            finally
            {
                DbHelper.Execute("delete from BOM_MATERIAL_SORT where SORT_ID in (@parent, @child)", new { parent, child });
            }
        }

        [Fact]
        public void MaterialSelectSort_SearchKeepsMatchingCategoriesAndTheirParents()
        {
            // The search text goes in tfdDEVName and the tree comes back as a JSON string. Only
            // the branch leading to matching category 100101 survives, with 100000 and 100100 kept
            // as its ancestors.
            string tree = (string)SiteClient.SignedIn("admin", "admin123").DirectMethod(Bom + "MaterialSelectSort.aspx", "RefreshProduce", null, new { tfdDEVName = "钢板" })["result"];
            JToken top = JArray.Parse(tree)[0];
            Assert.Equal("100000", (string)top["id"]);
            Assert.Equal(new[] { "100100" }, top["children"].Select(c => (string)c["id"]));
            Assert.Equal(new[] { "100101" }, top["children"][0]["children"].Select(c => (string)c["id"]));
        }
        [Fact]
        public void MaterialBill_TreeSubItemsLinesAndSections()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string parent = NewId("T-"), child = NewId("T-");
            admin.DirectMethod(Bom + "MaterialEdit.aspx", "Save", MaterialForm(parent, "部件"));
            admin.DirectMethod(Bom + "MaterialEdit.aspx", "Save", MaterialForm(child, "零件"));
            const string Page = Bom + "MaterialBill.aspx";
            try
            {
                // A btnSave.Click event adds one bill line from parent to child with quantity 2.
                // The child id goes in the user control's field, whose name contains "$".
                JObject saved = admin.Post(Page, new Dictionary<string, string> { { "__DirectEvent", "btnSave.Click" }, { "CurrentMaterialID", parent }, { "tfdParentID", parent },
                    { "wucMaterialBill$cbxMaterialId", child }, { "tfdMaterialNum", "2" } });
                Assert.Contains("保存成功", SiteClient.Messages(saved));
                // RefreshMenu returns the structure tree as a JSON string rooted at the given
                // material, with its lines as children.
                JToken tree = JArray.Parse((string)admin.DirectMethod(Page, "RefreshMenu", new object[] { "1", parent })["result"])[0];
                Assert.Equal(parent, (string)tree["MATERIAL_ID"]);
                Assert.Equal(child, (string)tree["children"][0]["MATERIAL_ID"]);
                // GetMaterialInfo reads CurrentMaterialID from the form and sends grid markup back
                // under updates; that markup lists the child.
                JObject info = admin.DirectMethod(Page, "GetMaterialInfo", null, new { CurrentMaterialID = parent });
                Assert.Contains(child, (string)info["updates"]["gpnlBill"]);

                // Before any sections are saved, the first section node carries an empty
                // SECTION_DSCR.
                JToken sections = JArray.Parse((string)admin.DirectMethod(Page, "RefreshMenuSection", null, new { CurrentMaterialID = parent })["result"])[0];
                Assert.Equal("", (string)sections["SECTION_DSCR"]);
                // SaveMaterialSection reads the checked ids and the records from the tree panel's
                // posted fields. With no default flag on either record, S01 becomes the default.
                admin.Post(Page, new Dictionary<string, string> { { "__DirectMethod", "SaveMaterialSection" }, { "__DirectArgs", "[]" }, { "CurrentMaterialID", parent },
                    { "tpnlSection_checked", "S01,S02" }, { "tpnlSection_records", "[{\"id\":\"S01\",\"SECTION_ID\":\"S01\",\"DEFAULT_FLAG\":\"\"},{\"id\":\"S02\",\"SECTION_ID\":\"S02\",\"DEFAULT_FLAG\":\"\"}]" } });
                Assert.Equal("S01", (string)DbHelper.Scalar("select SECTION_ID from BOM_MATERIAL_SECTION where MATERIAL_ID=@parent and DEFAULT_FLAG=1", new { parent }));
                // SaveDefaultMaterialSection, with only S02 checked, moves the default flag from
                // S01 to S02.
                admin.Post(Page, new Dictionary<string, string> { { "__DirectMethod", "SaveDefaultMaterialSection" }, { "__DirectArgs", "[]" }, { "CurrentMaterialID", parent },
                    { "tpnlSection_checked", "S02" }, { "tpnlSection_records", "[{\"id\":\"S02\",\"SECTION_ID\":\"S02\"}]" } });
                Assert.Equal("S02", (string)DbHelper.Scalar("select SECTION_ID from BOM_MATERIAL_SECTION where MATERIAL_ID=@parent and DEFAULT_FLAG=1", new { parent }));

                // The line's P_ID is needed both for the edit window and for Delete.
                string pId = (string)DbHelper.Scalar("select P_ID from BOM_MATERIAL_BILL where PARENT_ID=@parent", new { parent });
                // 新增 after an edit opens the window with an empty line id
                Assert.Contains("name=\"tfdPID\" readonly=\"readonly\" type=\"text\" value=\"\"", (string)admin.DirectMethod(Page, "ShowBillEditWin", new object[] { "" }, new { CurrentMaterialID = parent, tfdPID = pId })["updates"]["BillEditWin"]);
                // Delete takes the selected lines as a JSON array keyed by P_ID.
                admin.DirectMethod(Page, "Delete", new object[] { "[{\"P_ID\":\"" + pId + "\"}]" }, new { CurrentMaterialID = parent });
                Assert.Equal(0, Count("select count(*) from BOM_MATERIAL_BILL where PARENT_ID=@parent", new { parent }));
            }
            finally
            {
                // Bill and section rows are removed before the two materials they refer to.
                DbHelper.Execute("delete from BOM_MATERIAL_BILL where PARENT_ID=@parent", new { parent });
                DbHelper.Execute("delete from BOM_MATERIAL_SECTION where MATERIAL_ID=@parent", new { parent });
                DbHelper.Execute("delete from BOM_MATERIAL where MATERIAL_ID in (@parent, @child)", new { parent, child });
            }
        }

        [Fact]
        public void MaterialBillTree_ListsEveryLevelOnceAndInUseOnlyActiveLines()
        {
            // The three materials form a cycle a → b → c → a, and the b → c line is inactive.
            string a = NewId("T-"), b = NewId("T-"), c = NewId("T-");
            bllMaterial materials = new bllMaterial();
            bllMaterialBill bill = new bllMaterialBill();
            try
            {
                // These go straight through the business classes, so no page or signed-in client
                // is involved.
                foreach (string id in new[] { a, b, c }) materials.SaveMaterial(new ALSAREL.Core.Model.BOM_MATERIAL { MATERIAL_ID = id, MATERIAL_NAME = id });
                bill.SaveMaterialBill(new ALSAREL.Core.Model.BOM_MATERIAL_BILL { PARENT_ID = a, MATERIAL_ID = b });
                bill.SaveMaterialBill(new ALSAREL.Core.Model.BOM_MATERIAL_BILL { PARENT_ID = b, MATERIAL_ID = c, ACTIVE_FLAG = 0 });
                // This line closes the cycle back to a, which checks that tree walks stop rather
                // than loop.
                bill.SaveMaterialBill(new ALSAREL.Core.Model.BOM_MATERIAL_BILL { PARENT_ID = c, MATERIAL_ID = a });

                // The full walk lists a as the root with an empty parent, then b, then c, then a
                // once more as c's child, and stops there. Each level appears once, even though
                // the inactive b → c line and the cycle both lie on the path.
                var all = bill.GetMaterialBillListByMaterialIDAll(a);
                Assert.Equal(new[] { a, b, c, a }, all.Select(x => x.MATERIAL_ID));
                Assert.Equal(new[] { "", a, b, c }, all.Select(x => x.PARENT_ID));
                // The in-use walk stops at the inactive b → c line, so only a and b come back.
                Assert.Equal(new[] { a, b }, bill.GetMaterialBillListByMaterialIDInStock(a, null, null).Select(x => x.MATERIAL_ID));
            }
            finally
            {
                DbHelper.Execute("delete from BOM_MATERIAL_BILL where PARENT_ID in (@a, @b, @c)", new { a, b, c });
                DbHelper.Execute("delete from BOM_MATERIAL where MATERIAL_ID in (@a, @b, @c)", new { a, b, c });
            }
        }

        [Fact]
        public void SectionsProcessesAndSpecs_AreSavedListedAndDeleted()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string section = NewId("S"), process = NewId("P");
            try
            {
                // Positional arguments: section id, name and description, with the rest left
                // blank.
                admin.DirectMethod(Bom + "MaterialSectionEdit.aspx", "Save", new object[] { section, "测试工段", "描述", "", "", "", "", "" });
                // The process department comes from the cbxdeptname form field, which is left
                // empty here.
                admin.DirectMethod(Bom + "MaterialProcessEdit.aspx", "Save", new object[] { process, "测试工序", "描述", "", "", "", "", "", "1", "" }, new { cbxdeptname = "" });
                Assert.Contains(process, admin.DirectEvent(Bom + "MaterialProcess.aspx", "Store.Read")["data"].Select(r => (string)r["PROCESS_ID"]));
                // A plain GET with ID=BOM_PROCESS renders the toolbar. Each button's element name
                // is buttonTools_ followed by its code.
                string tools = admin.Get(Bom + "MaterialProcess.aspx?ID=BOM_PROCESS").Content.ReadAsStringAsync().Result;
                Assert.All(new[] { "BTN_ADD", "BTN_EDIT", "BTN_DELETE" }, button => Assert.Contains("buttonTools_" + button, tools));
                // Links the section to the process; the fourth argument, 1.5, is stored with the
                // link.
                admin.DirectMethod(Bom + "SectionProcessRelationEdit.aspx", "Save", new object[] { "", section, process, "1.5", "", "1", "", "", "", "", "" });
                // In the section tree, processes appear as children of their section. Each child
                // carries the process name under SECTION_NAME and the link's id under P_ID.
                JToken tree = JArray.Parse((string)admin.DirectMethod(Bom + "MaterialSection.aspx", "RefreshMenu", null)["result"])[0];
                JToken node = tree["children"].First(n => (string)n["SECTION_ID"] == section);
                Assert.Equal("测试工序", (string)node["children"][0]["SECTION_NAME"]);
                string relation = (string)node["children"][0]["P_ID"];

                // Delete on the section page reads the checked grid records. The record carries
                // the link's P_ID and the process id under SECTION_ID, and only the link row is
                // removed.
                admin.Post(Bom + "MaterialSection.aspx", new Dictionary<string, string> { { "__DirectMethod", "Delete" }, { "__DirectArgs", "[]" },
                    { "gpnl_checked", "x" }, { "gpnl_records", "[{\"id\":\"x\",\"P_ID\":\"" + relation + "\",\"SECTION_ID\":\"" + process + "\"}]" } });
                Assert.Equal(0, Count("select count(*) from BOM_SECTION_PROCESS where P_ID=@relation", new { relation }));
                admin.DirectMethod(Bom + "MaterialProcess.aspx", "Delete", new object[] { "[{\"PROCESS_ID\":\"" + process + "\"}]" });
                Assert.Equal(0, Count("select count(*) from BOM_PROCESS where PROCESS_ID=@process", new { process }));

                // The random section id is stored as the spec description, so this spec row under
                // seeded material CP-001 can be found and removed without touching seeded specs.
                admin.DirectMethod(Bom + "MaterialSpecEdit.aspx", "Save", new object[] { "", "CP-001", "SP", "规格名", section, "1", "" });
                JToken spec = admin.DirectEvent(Bom + "MaterialSpec.aspx?MaterialID=CP-001", "Store.Read")["data"].First(r => (string)r["SPEC_DSCR"] == section);
                admin.DirectMethod(Bom + "MaterialSpec.aspx?MaterialID=CP-001", "Delete", new object[] { "[{\"P_ID\":\"" + (string)spec["P_ID"] + "\"}]" });
                // The table name BOM_MATERIAL_SEPC is used exactly as the database names it.
                Assert.Equal(0, Count("select count(*) from BOM_MATERIAL_SEPC where SPEC_DSCR=@section", new { section }));
            }
            finally
            {
                DbHelper.Execute("delete from BOM_SECTION_PROCESS where SECTION_ID=@section", new { section });
                DbHelper.Execute("delete from BOM_SECTION where SECTION_ID=@section", new { section });
                DbHelper.Execute("delete from BOM_PROCESS where PROCESS_ID=@process", new { process });
            }
        }

        [Fact]
        public void MaterialPicker_HandlerPagesFromStartAndCountsAll()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            // The handler's reply is not strict JSON: the total key is unquoted and the material
            // key is single-quoted. So a regex pulls the total, and the array is parsed by slicing
            // from the first '[' and trimming the closing '}'.
            string all = admin.Get("UserControls/Material.ashx?start=0&limit=100&query=*").Content.ReadAsStringAsync().Result;
            int total = int.Parse(System.Text.RegularExpressions.Regex.Match(all, @"^\{total:(\d+),").Groups[1].Value);
            // Needs at least three materials, so that offset 1 in the next request still names a
            // row.
            Assert.True(total >= 3);
            string second = admin.Get("UserControls/Material.ashx?start=1&limit=1&query=*").Content.ReadAsStringAsync().Result;
            // The total stays the same for a one-row page, so it counts every match, not just the
            // page.
            Assert.StartsWith("{total:" + total + ",'material':", second);
            JArray page = JArray.Parse(second.Substring(second.IndexOf('[')).TrimEnd('}'));
            // The single row returned equals row [1] of the full list, which shows start is a
            // zero-based offset.
            Assert.Equal((string)JArray.Parse(all.Substring(all.IndexOf('[')).TrimEnd('}'))[1]["MATERIAL_ID"], (string)Assert.Single(page)["MATERIAL_ID"]);
        }

        [Fact]
        public void BomVersionAndPickers_ShowTheVersionTreeAndTheChoices()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            // The tree for BOM version V1 is rooted at CP-001, with GB_6_Q235 two levels down.
            JToken tree = JArray.Parse((string)admin.DirectMethod(Bom + "MaterialBomView.aspx", "InitMaterialTreeByBomId", null, new { hdnBomVersionID = "V1" })["result"])[0];
            Assert.Equal("CP-001", (string)tree["MATERIAL_ID"]);
            Assert.Equal("GB_6_Q235", (string)tree["children"][0]["children"][0]["MATERIAL_ID"]);
            Assert.Contains("切割(数控切割)", admin.Get(Bom + "SelectProcess.aspx").Content.ReadAsStringAsync().Result);
            // With IsVirtual=1, the page lists BCP-001.
            Assert.Contains("BCP-001", admin.Get(Bom + "SelectProcess.aspx?IsVirtual=1").Content.ReadAsStringAsync().Result);
        }
        /// <summary>
        /// Turns alternating key and value strings into a form. A later duplicate key overwrites an
        /// earlier one, and an odd count throws on the missing last value.
        /// </summary>
        private static Dictionary<string, string> Form(params string[] pairs)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            for (int i = 0; i < pairs.Length; i += 2) form[pairs[i]] = pairs[i + 1];
            return form;
        }

        [Fact]
        public void MaterialImport_TemplateUploadCheckAndImport()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            const string Page = Bom + "MaterialListimport.aspx";
            // DownLoad.aspx answers with a redirect; Location returns its target.
            string location = admin.Location(Bom + "DownLoad.aspx?type=meterial");
            // The header arrives as ISO-8859-1 characters holding UTF-8 bytes. Re-encoding those
            // bytes recovers the Chinese file path.
            Assert.Equal("/Download/物料导入模板.xls", System.Text.Encoding.UTF8.GetString(System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(location)));
            string template = System.IO.Path.Combine(SiteClient.Root, "Download", "物料导入模板.xls");
            // The upload needs multipart form data, so a separate HttpClient is built that shares
            // the signed-in cookies from admin.Cookies.
            MultipartFormDataContent upload = new MultipartFormDataContent();
            upload.Add(new StringContent(""), "__EVENTTARGET");
            upload.Add(new StringContent("btnUpload.Upload"), "__DirectEvent");
            upload.Add(new ByteArrayContent(System.IO.File.ReadAllBytes(template)), "fufDevice", "template.xls");
            HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = admin.Cookies }) { BaseAddress = new Uri(SiteClient.Url) };
            // The preview comes back as grid markup under updates and shows IMP-001 from the
            // template file.
            string preview = JObject.Parse(http.PostAsync(Page, upload).Result.Content.ReadAsStringAsync().Result)["updates"]["gpnlDataDetail"].ToString();
            Assert.Contains("IMP-001", preview);

            string id = NewId("T-");
            // The rows carry display texts such as the sort name, warehouse name and resource
            // text, not codes. The import maps them to codes, as the assertion after the import
            // checks.
            string rows = "[{\"MATERIAL_ID\":\"" + id + "\",\"MATERIAL_NAME\":\"导入钢板\",\"MATERIAL_DSCR\":\"\",\"TEXTURE_DSCR\":\"Q235B\",\"SPEC_DSCR\":\"10mm\",\"UNIT\":\"张\","
                + "\"MATERIAL_RESOURCE_DSCR\":\"采购\",\"MATERIAL_TYPE_DSCR\":\"原材料\",\"MATERIAL_SORT_DSCR\":\"钢板\",\"MATERIAL_STATUS_DSCR\":\"启用\",\"Warehouse_name\":\"原材料库\","
                + "\"Inventory_min\":\"0\",\"Inventory_max\":\"100\",\"INSTOCK_FLAG\":\"在库\",\"SEQ_NO\":\"1\",\"ABILITY_NUM\":\"\",\"REMARK\":\"\"}]";
            try
            {
                Assert.Contains("校验成功", SiteClient.Messages(admin.Post(Page, Form("__DirectEvent", "btnCheck.Click", "hdnJson", rows))));
                // Swapping the status text for a value the check does not accept turns the same
                // row into a failed check.
                Assert.Contains("校验失败", SiteClient.Messages(admin.Post(Page, Form("__DirectEvent", "btnCheck.Click", "hdnJson", rows.Replace("启用", "正常")))));
                Assert.Contains("导入成功", SiteClient.Messages(admin.Post(Page, Form("__DirectEvent", "btnImport.Click", "hdnJson", rows))));
                System.Data.DataRow m = DbHelper.Query("select * from BOM_MATERIAL where MATERIAL_ID=@id", new { id }).Rows[0];
                // The names have been mapped to codes: sort 钢板 becomes 100101, warehouse 原材料库
                // becomes 1, and resource 采购 becomes "1".
                Assert.Equal(new object[] { "Q235B", "100101", 1, "1" }, new[] { m["TEXTURE_DSCR"], m["MATERIAL_SORT"], m["Warehouse_id"], m["MATERIAL_RESOURCE"] });
                // Importing the same row again is refused, and the reason appears in the
                // pnlImportMsg markup rather than as a message.
                Assert.Contains("已存在", admin.Post(Page, Form("__DirectEvent", "btnImport.Click", "hdnJson", rows))["updates"]["pnlImportMsg"].ToString());
            }
            finally
            {
                DbHelper.Execute("delete from BOM_MATERIAL where MATERIAL_ID=@id", new { id });
            }
        }

        [Fact]
        public void SortAttributes_ComposeACodeFromTheChosenValuesAndAddTheMaterial()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            const string Page = Bom + "MaterialSortAttriList.aspx?SortID=100101";
            // The attribute page renders each value as a code, 叒, then a description, as in 6叒6mm.
            Assert.Contains("6叒6mm", admin.Get(Page).Content.ReadAsStringAsync().Result);
            // hdnJson maps each attribute to its chosen value. The code is joined from the part
            // before 叒 in each value, so GB, 8 and 304 give GB_8_304.
            JObject query = admin.Post(Page, Form("__DirectEvent", "btnQuery.Click", "hdnJson", "{\"$STANDARD\":\"GB叒GB/T 9119\",\"SPEC1\":\"8叒8mm\",\"TEXTURE1\":\"304叒不锈钢304\"}"));
            Assert.Contains("value=\"GB_8_304\"", query["updates"]["Container"].ToString());
            // For flange category 100102, values are sent without 叒, and DN100 yields the code
            // FL_220.00×23.00.
            string flange = admin.Post(Bom + "MaterialSortAttriList.aspx?SortID=100102", Form("__DirectEvent", "btnQuery.Click",
                "hdnJson", "{\"$STANDARD\":\"GB\",\"SPEC1\":\"PL\",\"SPEC2\":\"PN16\",\"SPEC3\":\"DN100\",\"SPEC4\":\"RF\"}"))["updates"]["Container"].ToString();
            Assert.Contains("FL_220.00×23.00", flange);
            // DN200 finds nothing, and the page answers with a not-found message.
            Assert.Contains("没有查询到相关物料信息", SiteClient.Messages(admin.Post(Bom + "MaterialSortAttriList.aspx?SortID=100102", Form("__DirectEvent", "btnQuery.Click",
                "hdnJson", "{\"$STANDARD\":\"GB\",\"SPEC1\":\"PL\",\"SPEC2\":\"PN16\",\"SPEC3\":\"DN200\",\"SPEC4\":\"RF\"}"))));
            try
            {
                // AddMaterial takes the attribute values as JSON plus the code, and stores SPEC1
                // as the material's spec.
                admin.DirectMethod(Page, "AddMaterial", new object[] { "[{\"SPEC1\":\"8mm\",\"TEXTURE1\":\"不锈钢304\"}]", "GB_8_304" });
                Assert.Equal("8mm", (string)DbHelper.Scalar("select SPEC_DSCR from BOM_MATERIAL where MATERIAL_ID='GB_8_304'"));
                // A second add under the same code is refused with an already-exists message.
                Assert.Contains("已经存在", SiteClient.Messages(admin.DirectMethod(Page, "AddMaterial", new object[] { "[{\"SPEC1\":\"8mm\"}]", "GB_8_304" })));
            }
            finally
            {
                DbHelper.Execute("delete from BOM_MATERIAL where MATERIAL_ID='GB_8_304'");
            }
        }

        [Fact]
        public void AttributeTree_LoadsTheNextLevelWithJoinedCodes()
        {
            // NodeLoad returns the level below the GB standard node. Each child code is the
            // parent's code plus the value, so GB_GB and 6 give GB_GB_6. Descriptions are joined
            // with "+", so GB/T and 6mm give GB/T+6mm.
            JArray level = JArray.Parse((string)SiteClient.SignedIn("admin", "admin123").DirectMethod(Bom + "MaterialSortAttriTree.aspx?SortID=100101", "NodeLoad",
                new object[] { "1", "V_STD_GB", "GB_GB", "GB/T", "GB", "GB/T", "1", "", "$STANDARD", "100101", "" })["result"]);
            Assert.Equal(new[] { "GB_GB_6", "GB_GB_8" }, level.Select(n => (string)n["VALUE_NAME"]));
            Assert.Equal("GB/T+6mm", (string)level[0]["VALUE_DSCR"]);
        }

        [Fact]
        public void DesignLine_MaterialIsReplacedFromTheAttributeTreeOrTheComposedCode()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string line = NewId("L"), order = NewId("O"), code = NewId("GB_");
            try
            {
                // The design line needs an order detail row and a bill line pointing at seeded
                // GB_6_Q235.
                DbHelper.Execute("insert into MKM_ORDER_DETAIL (P_ID, ORDER_ID) values (@order, @order)", new { order });
                DbHelper.Execute("insert into MMS_ORDER_BILL (P_ID, ORDER_ID, MATERIAL_ID, MATERIAL_NAME, MATERIAL_NUM) values (@line, @order, 'GB_6_Q235', '钢板', 2)", new { line, order });
                // ReplaceMaterial with the line in PID creates the material from the code and its
                // "+"-joined description, then points the line at it. The test checks that the
                // texture is the last part, 不锈钢304.
                admin.DirectMethod(Bom + "MaterialSortAttriTree.aspx?PID=" + line, "ReplaceMaterial", new object[] { code, "钢板+GB/T+8mm+不锈钢304" });
                Assert.Equal(code, (string)DbHelper.Scalar("select MATERIAL_ID from MMS_ORDER_BILL where P_ID=@line", new { line }));
                Assert.Equal("不锈钢304", (string)DbHelper.Scalar("select TEXTURE_DSCR from BOM_MATERIAL where MATERIAL_ID=@code", new { code }));

                // Querying the list page with a PID composes GB_6_Q235 from the parts 6 and Q235.
                // It writes that code and the RemarkTextArea text to the line, then answers with a
                // script that refreshes the line.
                JObject replaced = admin.Post(Bom + "MaterialSortAttriList.aspx?PID=" + line, Form("__DirectEvent", "btnQuery.Click",
                    "hdnJson", "{\"$STANDARD\":\"GB叒GB/T 9119\",\"SPEC1\":\"6叒6mm\",\"TEXTURE1\":\"Q235叒Q235B\",\"RemarkTextArea\":\"改为6mm\"}"));
                Assert.Equal("ReplaceMaterial('" + line + "');\n", (string)replaced["script"]);
                System.Data.DataRow bill = DbHelper.Query("select * from MMS_ORDER_BILL where P_ID=@line", new { line }).Rows[0];
                Assert.Equal(new object[] { "GB_6_Q235", "改为6mm" }, new[] { bill["MATERIAL_ID"], bill["REMARK"] });
            }
            finally
            {
                // Lines go first, then the order detail, then the created material.
                DbHelper.Execute("delete from MMS_ORDER_BILL where P_ID=@line", new { line });
                DbHelper.Execute("delete from MKM_ORDER_DETAIL where P_ID=@order", new { order });
                DbHelper.Execute("delete from BOM_MATERIAL where MATERIAL_ID=@code", new { code });
            }
        }

        [Fact]
        public void MaterialOptions_CreateVariantsAndChooseThemForADesignLine()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string name = NewId("选项"), line = NewId("L");
            // Every combo field name the option pages read; each must be posted, even when empty.
            string[] combos = { "FigureNumber", "Standard", "Spec1", "Spec2", "Spec3", "Spec4", "Spec5", "Spec6", "Spec7", "Spec8", "Spec9", "Spec10", "Texture1", "Texture2", "Texture3", "Texture4", "Texture5", "Remark", "Unit" };
            // Builds a post in which every combo is blank except Spec1, with the option name and
            // direct method added.
            Func<string, string, Dictionary<string, string>> choose = (spec, method) =>
            {
                Dictionary<string, string> f = combos.ToDictionary(c => c, c => c == "Spec1" ? spec : "");
                f["wucMaterial"] = name;
                f["__DirectMethod"] = method;
                f["__DirectArgs"] = "[]";
                return f;
            };
            try
            {
                // AddType M creates the option itself, named tfdName, and the answer redirects to
                // its page.
                JObject created = admin.Post(Bom + "Material.aspx", Form("__DirectMethod", "AddAttri", "__DirectArgs", "[]", "AddType", "M", "tfdName", name, "tfdSeq", "1", "tfdUnit", "个"));
                Assert.StartsWith("/BOM/Material.aspx?MaterialID=", (string)created["redirect"]);
                // AddType Spec1 adds M12 as a Spec1 value under that option.
                admin.Post(Bom + "Material.aspx", Form("__DirectMethod", "AddAttri", "__DirectArgs", "[]", "AddType", "Spec1", "wucMaterial", name, "tfdName", "M12", "tfdSeq", "1"));
                Assert.Contains("物料已生成", SiteClient.Messages(admin.Post(Bom + "Material.aspx", choose("M12", "CreateMaterial"))));
                Assert.Contains("已经存在", SiteClient.Messages(admin.Post(Bom + "Material.aspx", choose("M12", "CreateMaterial"))));
                // Exactly one in-stock material exists for the option with spec M12, despite the
                // duplicate attempt.
                Assert.Equal(1, Count("select count(*) from BOM_MATERIAL where MATERIAL_NAME=@name and SPEC_DSCR='M12' and INSTOCK_FLAG=1", new { name }));

                // The line names the option and points at material 'X'; choosing a variant
                // replaces that id.
                DbHelper.Execute("insert into MMS_ORDER_BILL (P_ID, ORDER_ID, MATERIAL_ID, MATERIAL_NAME) values (@line, 'NONE', 'X', @name)", new { line, name });
                // Reuses the choice form for M16, a variant not created yet, but sends it as a
                // btnQuery.Click event with quantity 3 in NumNfd.
                Dictionary<string, string> pick = choose("M16", null);
                pick.Remove("__DirectMethod");
                pick.Remove("__DirectArgs");
                pick["__DirectEvent"] = "btnQuery.Click";
                pick["NumNfd"] = "3";
                // MySQL upsert, so the shared 'NONE' order detail row is there whether or not an
                // earlier run made it.
                DbHelper.Execute("insert into MKM_ORDER_DETAIL (P_ID, ORDER_ID) values ('NONE', 'NONE') on duplicate key update ORDER_ID='NONE'");
                // The variant page creates the M16 material, points the line at it, and answers
                // with the refresh script.
                Assert.Contains("ReplaceMaterial('" + line + "')", (string)admin.Post(Bom + "_2MaterialAttri.aspx?PID=" + line, pick)["script"]);
                string material = (string)DbHelper.Scalar("select MATERIAL_ID from MMS_ORDER_BILL where P_ID=@line", new { line });
                Assert.Equal("M16", (string)DbHelper.Scalar("select SPEC_DSCR from BOM_MATERIAL where MATERIAL_ID=@material", new { material }));
            }
            finally
            {
                DbHelper.Execute("delete from MMS_ORDER_BILL where P_ID=@line", new { line });
                DbHelper.Execute("delete from BOM_MATERIAL_ATTRI where MATERIAL_NAME=@name", new { name });
                DbHelper.Execute("delete from BOM_MATERIAL where MATERIAL_NAME=@name", new { name });
            }
        }

        [Fact]
        public void MaterialSpilt_SplitsAPieceAndMergesPiecesBack()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            // Pieces are named spec^length, so the source bar is spec^6000; the random spec keeps
            // each run's pieces apart.
            string spec = NewId("Φ"), source = spec + "^6000";
            bllMaterial materials = new bllMaterial();
            const string Page = Bom + "MaterialSpilt.aspx";
            try
            {
                materials.SaveMaterial(new ALSAREL.Core.Model.BOM_MATERIAL { MATERIAL_ID = source, MATERIAL_NAME = "圆钢", SPEC_DSCR = spec, MATERIAL_LENGTH = "6000" });
                // Gives the source three in stock before one of them is split.
                materials.UpdateStock(source, 3, "");
                // Splitting one bar into 2000 and 4000 lowers the source stock from 3 to 2 and
                // creates spec^2000 with length 2000.
                admin.DirectMethod(Page, "btnSpiltSave_Click", new object[] { source, "{\"SpiltStock\":\"1\",\"SpiltNum1\":\"2000\",\"SpiltNum2\":\"4000\"}" }, new { wucMaterial = source, SpiltStock = "1" });
                Assert.Equal(2.0, materials.GetMaterialInventory(source).INVENTORY_NUM);
                Assert.Equal("2000", materials.GetMaterial(spec + "^2000").MATERIAL_LENGTH);
                // Reading with the source selected gives three rows, and with no material selected
                // gives none.
                JObject read = admin.DirectEvent(Page, "Store.Read", new { wucMaterial = source });
                Assert.Equal(3, read["data"].Count());
                Assert.Empty(admin.DirectEvent(Page, "Store.Read", new { wucMaterial = "" })["data"]);

                // Merging the 2000 and 4000 pieces makes spec^6000_1, not the existing spec^6000,
                // with REMARK "2000+4000", and removes the merged pieces.
                admin.DirectMethod(Page, "btnMerge_Click", new object[] { "[{\"MATERIAL_ID\":\"" + spec + "^2000\",\"MATERIAL_LENGTH\":\"2000\"},{\"MATERIAL_ID\":\"" + spec + "^4000\",\"MATERIAL_LENGTH\":\"4000\"}]" }, new { wucMaterial = source });
                Assert.Equal("2000+4000", materials.GetMaterial(spec + "^6000_1").REMARK);
                Assert.Null(materials.GetMaterial(spec + "^2000"));
            }
            finally
            {
                // Clears stock rows by spec and by id prefix, since the pieces were created with
                // ids built from the spec.
                DbHelper.Execute("delete from WMS_INVENTORY where SPEC_DSCR=@spec or MATERIAL_ID like concat(@spec, '%')", new { spec });
                DbHelper.Execute("delete from BOM_MATERIAL where SPEC_DSCR=@spec", new { spec });
            }
        }

        [Fact]
        public void NextStepUsers_TreeOfTheNextStepAndTheCheckedUsersHandedBack()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string page = Bom + "NextStepUsersSelect.aspx?ProcessGUID=ace5b7dd-88b5-4713-8974-5fde59285641&ActivityGUID=35f3538d-a05c-4cdc-813b-b7617018b6b4";
            // refleshtpnlUser returns the user tree as a JSON string, with the next step as the
            // first child of the first root and its users below that.
            JToken step = JArray.Parse((string)admin.DirectMethod(page, "refleshtpnlUser", null)["result"])[0]["children"][0];
            Assert.Equal("仓库发货", (string)step["text"]);
            JToken user = step["children"][0];
            // Posts the first user as both the checked id and the records, as the tree panel sends
            // them.
            JObject answer = admin.Post(page, Form("__DirectEvent", "btnSelectUser.Click", "tpnlUser_checked", (string)user["id"],
                "tpnlUser_records", new JArray(user).ToString()));
            // The script hands back one "*"-joined string: a fixed GUID, the user id up to "#",
            // and the user's name.
            Assert.Equal("RefleshParent(\"4fd85e2d-b636-496d-91c8-9984d828267e*" + ((string)user["id"]).Split('#')[0] + "*" + (string)user["name"] + "\");\n", (string)answer["script"]);
        }
    }
}
