/*
 * Drives the equipment archive pages of the running site: device and instrument ledgers with their
 * per-category parameters, category trees, parameter definitions, Excel imports, template
 * downloads, archive directory templates bound to categories with their files, spare parts, spot
 * checks, the device picker and device state. Most tests act through page direct events or direct
 * methods under the admin session, then confirm the result by SQL queries against the same
 * database. Keys come from New, so reruns create fresh rows. Some tests insert rows straight into
 * the tables, and most remove their rows at the end.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using ALSAREL.Component.Data;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>Equipment archives: device and instrument ledgers, categories, parameters, imports, archive directories, spare parts, spot checks, state, device picker.</summary>
    public class EamsArchivesTests
    {
        /// <summary>
        /// Path prefix of every archive page used below.
        /// </summary>
        private const string A = "EAMS/Archives/";

        private static string New(string prefix)
        {
            // Ten hex digits of a new GUID after a caller-chosen prefix, so "D" gives values like
            // "D0a1b2c3d4e".
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        private static string Scalar(string sql, object param)
        {
            // Turns a single SQL value into a string, so counts are compared as "0" or "1".
            return Convert.ToString(DbHelper.Scalar(sql, param));
        }

        /// <summary>Adds a device of category PUMP through the add form; returns its P_ID.</summary>
        private static string AddDevice(SiteClient user, string no)
        {
            // Every field travels as a string in hdnJson, the price and date included. SORT_ID
            // PUMP ties the device to the category whose parameters the tests use.
            string json = JsonConvert.SerializeObject(new { DEVICE_NO = no, DEVICE_NAME = "泵" + no, SORT_ID = "PUMP", SORT_NAME = "泵类", DEPT_ID = "WS01_01", DEPT_NAME = "一工位", PURCHASE_PRICE = "1200.5", PRODUCTION_DATE = "2020-03-01" });
            JObject answer = user.DirectEvent(A + "Archives.DeviceAddForm.aspx", "btnSave.Click", new { hdnJson = json, cbxStatusName = "0" });
            Assert.Contains("保存成功", SiteClient.Messages(answer));
            // The new key is found by DEVICE_NO, which the page keeps unique (see the duplicate
            // check in the next test).
            return Scalar("select P_ID from EAM_DEVICE_INFO where DEVICE_NO=@no", new { no });
        }

        [Fact]
        public void DeviceLedger_AddWithParametersListByCategoryAndDepartmentEditDelete()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string no = New("D"), pid = AddDevice(admin, no);
            // A second save with the same DEVICE_NO is refused with the duplicate message.
            Assert.Contains("不能重复", SiteClient.Messages(admin.DirectEvent(A + "Archives.DeviceAddForm.aspx", "btnSave.Click", new { hdnJson = JsonConvert.SerializeObject(new { DEVICE_NO = no }), cbxStatusName = "0" })));

            // numeric (0) and text (1) parameters are both saved
            admin.DirectEvent(A + "Archives.DeviceAddForm.aspx", "btnSaveParaInfo.Click", new { hdnPID = pid, hdnClassification = "PUMP", hdnParaJson = "{\"PUMP_FLOW\":\"35.5\",\"PUMP_MEDIUM\":\"清水\"}" });
            // Values come back ordered by PARA_P_ID, so the expected order depends on PUMP_FLOW's
            // parameter sorting before PUMP_MEDIUM.
            Func<string> values = () => string.Join(",", DbHelper.Query("select PARA_VALUE from EAM_DEVICE_PARA_VALUE where DEVICE_P_ID=@pid order by PARA_P_ID", new { pid }).Rows.Cast<System.Data.DataRow>().Select(r => r[0]));
            Assert.Equal("35.5,清水", values());

            string ledger = A + "DeviceLedger.aspx?ID=EAMS_LEDGER";
            // Filtering by the category root 100000 and department WS01 still finds a PUMP device
            // in WS01_01, so both filters take in whatever lies below the chosen node.
            Assert.Contains(no, admin.DirectEvent(ledger, "sreDeviceLedger.Read", new { hdnDeviceClassification = "100000", hdnDepartment = "WS01" })["data"].Select(r => (string)r["DEVICE_NO"]));
            Assert.DoesNotContain(no, admin.DirectEvent(ledger, "sreDeviceLedger.Read", new { hdnDeviceClassification = "GAUGE" })["data"].Select(r => (string)r["DEVICE_NO"]));
            // The parameter panel comes back as HTML in the updates map, with each saved value in
            // a value attribute.
            string para = (string)admin.DirectEvent(ledger, "pnlDevicePara.Activate", new { hdnPID = pid, hdnSortID = "PUMP" })["updates"]["pnlDevicePara"];
            Assert.Contains("value=\"35.5\"", para);
            Assert.Contains("value=\"清水\"", para);

            string edit = A + "DeviceEditForm.aspx?PID=" + pid;
            Assert.Contains("value=\"清水\"", admin.Get(edit).Content.ReadAsStringAsync().Result);
            // Status travels in the cbxStatusName field, not in hdnJson; the name and status check
            // below shows both were stored.
            admin.DirectEvent(edit, "btnSave.Click", new { hdnJson = JsonConvert.SerializeObject(new { P_ID = pid, DEVICE_NO = no, DEVICE_NAME = "改名" }), cbxStatusName = "2" });
            admin.DirectEvent(edit, "btnSaveParaInfo.Click", new { hdnPID = pid, hdnClassification = "PUMP", hdnParaJson = "{\"PUMP_FLOW\":\"40\",\"PUMP_MEDIUM\":\"油\"}" });
            Assert.Equal("改名/2", Scalar("select concat(DEVICE_NAME,'/',STATUS_NAME) from EAM_DEVICE_INFO where P_ID=@pid", new { pid }));
            // The second parameter save replaces the old values instead of adding rows next to
            // them.
            Assert.Equal("40,油", values());

            // DeleteDevice takes the P_ID as a plain method argument.
            Assert.Contains("删除成功", SiteClient.Messages(admin.DirectMethod(ledger, "DeleteDevice", new object[] { pid })));
            Assert.Equal("0", Scalar("select count(*) from EAM_DEVICE_INFO where P_ID=@pid", new { pid }));
        }

        [Fact]
        public void InstrumentLedger_AddWithParametersListEditDelete()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string id = New("M");
            // VALIDITY_PERIOD is a date string; SORT_ID GAUGE selects the instrument category that
            // has the GAUGE_RANGE parameter.
            string json = JsonConvert.SerializeObject(new { MEASURE_ID = id, MEASURE_NAME = "压力表", SORT_ID = "GAUGE", DEPT_ID = "WS01", VALIDITY_PERIOD = "2027-01-31" });
            // The inspecting department's display name is stored from the _text companion of the
            // selector field, as the next query confirms.
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(A + "InstrumentAddForm.aspx", "btnSave.Click", new { hdnJson = json, sbxInspectDept = "INSPECT_01", sbxInspectDept_text = "市计量检定所" })));
            string pid = Scalar("select P_ID from EAM_MEASURE where MEASURE_ID=@id", new { id });
            Assert.Equal("市计量检定所", Scalar("select INSPECT_DEPT_NAME from EAM_MEASURE where P_ID=@pid", new { pid }));
            // Activating the parameter panel for GAUGE renders its GAUGE_RANGE input.
            Assert.Contains("GAUGE_RANGE", (string)admin.DirectEvent(A + "InstrumentAddForm.aspx", "fpnlInstrumentPara.Activate", new { hdnClassification = "GAUGE" })["updates"]["fpnlInstrumentPara"]);
            admin.DirectEvent(A + "InstrumentAddForm.aspx", "btnSaveParaInfo.Click", new { hdnPID = pid, hdnClassification = "GAUGE", hdnParaJson = "{\"GAUGE_RANGE\":\"1.6\"}" });
            Assert.Equal("1.6", Scalar("select PARA_VALUE from EAM_MEASURE_PARA_VALUE where DEVICE_P_ID=@pid", new { pid }));

            string edit = A + "InstrumentEditForm.aspx?PID=" + pid;
            Assert.Contains("value=\"" + id + "\"", admin.Get(edit).Content.ReadAsStringAsync().Result);
            admin.DirectEvent(edit, "btnSave.Click", new { hdnJson = JsonConvert.SerializeObject(new { P_ID = pid, MEASURE_NAME = "精密压力表" }), sbxInspectDept = "INSPECT_01", sbxInspectDept_text = "市计量检定所" });
            admin.DirectEvent(edit, "btnSaveParaInfo.Click", new { hdnPID = pid, hdnClassification = "GAUGE", hdnParaJson = "{\"GAUGE_RANGE\":\"2.5\"}" });
            // One join proves both the renamed instrument and the replaced parameter value.
            Assert.Equal("精密压力表/2.5", Scalar("select concat(MEASURE_NAME,'/',PARA_VALUE) from EAM_MEASURE m join EAM_MEASURE_PARA_VALUE v on v.DEVICE_P_ID=m.P_ID where m.P_ID=@pid", new { pid }));

            string ledger = A + "InstrumentLedger.aspx?ID=EAMS_MEASURE";
            Assert.Contains(id, admin.DirectEvent(ledger, "sreInstrumentLedger.Read", new { hdnInstrumentClassification = "100000" })["data"].Select(r => (string)r["MEASURE_ID"]));
            Assert.Contains("value=\"2.5\"", (string)admin.DirectEvent(ledger, "pnlInstrumentPara.Activate", new { hdnPID = pid, hdnSortID = "GAUGE" })["updates"]["pnlInstrumentPara"]);
            // DeleteInstrument reads a JSON array of rows from hdnJson, so one call can remove
            // several instruments.
            admin.DirectMethod(ledger, "DeleteInstrument", null, new { hdnJson = "[{\"P_ID\":\"" + pid + "\"}]" });
            Assert.Equal("0", Scalar("select count(*) from EAM_MEASURE where P_ID=@pid", new { pid }));
        }

        [Fact]
        public void Categories_AddEditDelete_RootAndUsedCategoriesKept()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            foreach (string page in new[] { "DeviceClassification.aspx", "InstrumentClassification.aspx" })
            {
                string path = A + page, id = New("S"), child = New("C");
                // hdnFlag "1" inserts and "0" updates; result is true on success.
                Func<object, string, bool> save = (sort, flag) => (bool)admin.DirectMethod(path, "SaveDeviceClassification", null, new { hdnJson = JsonConvert.SerializeObject(sort), hdnFlag = flag })["result"];
                Assert.True(save(new { SORT_ID = id, SORT_NAME = "新分类", PARENT_ID = "100000" }, "1"));
                Assert.True(save(new { SORT_ID = child, SORT_NAME = "子分类", PARENT_ID = id }, "1"));
                Assert.True(save(new { SORT_ID = id, SORT_NAME = "改名", PARENT_ID = "100000" }, "0"));
                // The root 100000 cannot be updated.
                Assert.False(save(new { SORT_ID = "100000", SORT_NAME = "根", PARENT_ID = "SYSTEM" }, "0"));
                Assert.Contains("改名", (string)admin.DirectMethod(path, "RefreshTree", null)["result"]);

                Func<string, bool> delete = sort => (bool)admin.DirectMethod(path, "DeleteDeviceClassification", new object[] { sort })["result"];
                // A category that still has a child is kept, and so is the root; deleting the
                // child first lets the parent go.
                Assert.False(delete(id));
                Assert.False(delete("100000"));
                Assert.True(delete(child));
                Assert.True(delete(id));
            }
            // Called directly, the business delete returns -1 for PUMP, the category that owns
            // parameters.
            Assert.False(new bllDeviceClassification().DeleteDeviceClassification("PUMP") != -1, "a category with parameters is kept");
        }

        [Fact]
        public void Parameters_DefinedPerCategory()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string name = New("P");
            // Each entry gives the page, the field holding the chosen category, the store read
            // back, and that category.
            foreach (string[] page in new[] { new[] { "DeviceCustomPara.aspx", "hdnDeviceClassification", "sreDevicePara", "PUMP" }, new[] { "InstrumentCustomPara.aspx", "hdnInstrumentClassification", "sreInstrumentPara", "GAUGE" } })
            {
                // DATA_TYPE "0" defines a numeric parameter; UNIT carries the code KW.
                string json = JsonConvert.SerializeObject(new { SORT_ID = page[3], PARA_NAME = name, DATA_TYPE = "0", UNIT = "KW" });
                JObject answer = admin.Post(A + page[0], new System.Collections.Generic.Dictionary<string, string> { { "__DirectEvent", "btnSave.Click" }, { "hdnJson", json }, { "hdnFlag", "0" }, { page[1], page[3] } });
                Assert.Contains("保存成功", SiteClient.Messages(answer));
                JToken row = admin.Post(A + page[0], new System.Collections.Generic.Dictionary<string, string> { { "__DirectEvent", page[2] + ".Read" }, { page[1], page[3] } })["data"].Single(r => (string)r["PARA_NAME"] == name);
                // The stored unit code KW is listed under the display name kW.
                Assert.Equal("kW", (string)row["UNIT_NAME"]);
            }
            // Parameter rows from both pages are removed by name in one statement.
            DbHelper.Execute("delete from EAM_DEVICE_PARA where PARA_NAME=@name; delete from EAM_MEASURE_PARA where PARA_NAME=@name", new { name });
        }

        /// <summary>Fills the shipped template with rows, uploads it for preview and returns the previewed records.</summary>
        private static JArray Upload(SiteClient user, string page, string template, params string[][] rows)
        {
            // Starts from the template in the site's Download folder, so the header row and column
            // order match what the page expects.
            IWorkbook wb;
            using (FileStream fs = File.OpenRead(Path.Combine(SiteClient.Root, "Download", template))) wb = new HSSFWorkbook(fs);
            for (int r = 0; r < rows.Length; r++)
            {
                // Data rows start at index 1 so row 0, the template header, stays in place; every
                // cell is written as text.
                IRow row = wb.GetSheet("Sheet1").CreateRow(r + 1);
                for (int c = 0; c < rows[r].Length; c++) row.CreateCell(c).SetCellValue(rows[r][c]);
            }
            MemoryStream ms = new MemoryStream();
            wb.Write(ms);
            MultipartFormDataContent form = new MultipartFormDataContent();
            form.Add(new StringContent("btnUpload.Click"), "__DirectEvent");
            form.Add(new ByteArrayContent(ms.ToArray()), "fufDevice", "import.xls");
            // Cookies only: unlike Send in the other test class, this client follows redirects by
            // default.
            HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = user.Cookies }) { BaseAddress = new Uri(SiteClient.Url) };
            string answer = http.PostAsync(A + page, form).Result.Content.ReadAsStringAsync().Result;
            // The preview grid comes back as HTML in updates, not as JSON rows.
            string grid = (string)JObject.Parse(answer)["updates"]["gpnlDataDetail"];
            // Each preview row carries its record as HTML-encoded JSON in a data-record attribute;
            // decoding and parsing these gives the records that the import event takes back as
            // hdnJson.
            return new JArray(System.Text.RegularExpressions.Regex.Matches(grid, "data-record=\"([^\"]*)\"").Cast<System.Text.RegularExpressions.Match>()
                .Select(m => JObject.Parse(System.Net.WebUtility.HtmlDecode(m.Groups[1].Value))));
        }

        [Fact]
        public void Imports_PreviewFromExcelThenSave_DuplicateRowRefused()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string no = New("I");
            // 31 columns, most left blank. Index 0 holds the number, 1 the name, 5 the category, 7
            // the status, 20 the production date and 26 the price, as the stored values checked
            // below confirm.
            string[] device = new string[31];
            device[0] = no; device[1] = "导入设备"; device[5] = "PUMP"; device[7] = "1"; device[20] = "2021-05-06"; device[26] = "88";
            // Blank columns are sent as empty strings so every cell exists in the sheet.
            JArray rows = Upload(admin, "DeviceImport.aspx", "设备导入模板.xls", device.Select(v => v ?? "").ToArray());
            Assert.Equal("1", (string)rows[0]["STATUS_ID"]);
            Assert.Contains("导入成功", SiteClient.Messages(admin.DirectEvent(A + "DeviceImport.aspx", "btnImport.Click", new { hdnJson = rows.ToString() })));
            // The price stored from "88" comes back with four decimals as 88.0000.
            Assert.Equal("导入设备/1/2021-05-06/88.0000", Scalar("select concat(DEVICE_NAME,'/',STATUS_ID,'/',PRODUCTION_DATE,'/',PURCHASE_PRICE) from EAM_DEVICE_INFO where DEVICE_NO=@no", new { no }));
            // Importing the same rows again fails, and the count check shows no second device
            // appeared.
            Assert.Contains("导入失败", SiteClient.Messages(admin.DirectEvent(A + "DeviceImport.aspx", "btnImport.Click", new { hdnJson = rows.ToString() })));
            Assert.Equal("1", Scalar("select count(*) from EAM_DEVICE_INFO where DEVICE_NO=@no", new { no }));

            string sort = New("T");
            // The second row names a parent NONE that no category has, and that one row makes the
            // whole import fail.
            rows = Upload(admin, "Archives.DeviceClassImport.aspx", "设备分类导入模板.xls", new[] { sort, "导入分类", "100000", "", "" }, new[] { sort + "X", "无父分类", "NONE", "", "" });
            Assert.Contains("导入失败", SiteClient.Messages(admin.DirectEvent(A + "Archives.DeviceClassImport.aspx", "btnImport.Click", new { hdnJson = rows.ToString() })));
            // With the bad row dropped, the remaining row imports and hangs under root 100000.
            rows.RemoveAt(1);
            Assert.Contains("导入成功", SiteClient.Messages(admin.DirectEvent(A + "Archives.DeviceClassImport.aspx", "btnImport.Click", new { hdnJson = rows.ToString() })));
            Assert.Equal("100000", Scalar("select PARENT_ID from EAM_DEVICE_SORT where SORT_ID=@sort", new { sort }));

            string measure = New("J");
            // Four filled columns plus 21 blanks make a 25-cell row; index 3 holds the category.
            rows = Upload(admin, "InstrumentImport.aspx", "计量器具导入模板.xls", new[] { measure, "导入器具", "", "GAUGE" }.Concat(Enumerable.Repeat("", 21)).ToArray());
            Assert.Contains("导入成功", SiteClient.Messages(admin.DirectEvent(A + "InstrumentImport.aspx", "btnImport.Click", new { hdnJson = rows.ToString() })));
            Assert.Equal("GAUGE", Scalar("select SORT_ID from EAM_MEASURE where MEASURE_ID=@measure", new { measure }));
            // A one-byte .txt upload is refused at the preview step with the file format message.
            Assert.Contains("文件格式不正确", SiteClient.Messages(JObject.Parse(new HttpClient(new HttpClientHandler { CookieContainer = admin.Cookies }) { BaseAddress = new Uri(SiteClient.Url) }
                .PostAsync(A + "InstrumentImport.aspx", new MultipartFormDataContent { { new StringContent("btnUpload.Click"), "__DirectEvent" }, { new ByteArrayContent(new byte[] { 1 }), "fufDevice", "x.txt" } }).Result.Content.ReadAsStringAsync().Result)));
        }

        [Fact]
        public void Templates_Download()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            // flag=0 with a type name returns each template byte for byte as stored under
            // Download.
            foreach (string[] t in new[] { new[] { "Device", "设备导入模板.xls" }, new[] { "DeviceSort", "设备分类导入模板.xls" }, new[] { "Instrument", "计量器具导入模板.xls" } })
                Assert.Equal(File.ReadAllBytes(Path.Combine(SiteClient.Root, "Download", t[1])), admin.Get(A + "Download.aspx?flag=0&type=" + t[0]).Content.ReadAsByteArrayAsync().Result);
        }

        [Fact]
        public void Directories_TemplateItemsCategoriesContentAndDeviceArchiveFiles()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string name = New("目录");
            // An empty hdnPID makes the save create a directory instead of updating one.
            admin.DirectEvent(A + "FileDirectory.aspx?ID=EAMS_DIRECTORY", "btnSave.Click", new { hdnJson = JsonConvert.SerializeObject(new { DIRECTORY_NAME = name }), hdnPID = "" });
            string dir = Scalar("select P_ID from EAM_DIRECTORY where DIRECTORY_NAME=@name", new { name });
            Assert.Contains(name, admin.DirectEvent(A + "FileDirectory.aspx?ID=EAMS_DIRECTORY", "sreDirectory.Read")["data"].Select(r => (string)r["DIRECTORY_NAME"]));
            // Creating a directory also creates one detail row, its root item, which the rest of
            // the test hangs items under.
            string root = Scalar("select P_ID from EAM_DIRECTORY_DETAIL where DIRECTORY_ID=@dir", new { dir });

            // items: the root is kept, a child is added and renamed
            string items = A + "FileDirectoryEdit.aspx?ID=EAMS_DIRECTORY_FORM&PID=" + dir;
            string list = admin.Get("EAMS/Archives/FileDirectory.aspx?ID=EAMS_DIRECTORY").Content.ReadAsStringAsync().Result;
            Assert.Contains("EAMS_DIRECTORY_FORM", list);
            Assert.Contains(">编辑</button>", list);
            // Updating the root item, whose parent is SYSTEM, is refused.
            Assert.False((bool)admin.DirectMethod(items, "SaveDirectoryDetail", null, new { hdnPID = dir, hdnFlag = "0", hdnJson = JsonConvert.SerializeObject(new { P_ID = root, PARENT_ID = "SYSTEM", ITEM_NAME = "x" }) })["result"]);
            Assert.True((bool)admin.DirectMethod(items, "SaveDirectoryDetail", null, new { hdnPID = dir, hdnFlag = "1", hdnJson = JsonConvert.SerializeObject(new { PARENT_ID = root, ITEM_NAME = "合格证" }) })["result"]);
            // The new item is found as the only child of the root in this directory.
            string item = Scalar("select P_ID from EAM_DIRECTORY_DETAIL where DIRECTORY_ID=@dir and PARENT_ID=@root", new { dir, root });
            Assert.True((bool)admin.DirectMethod(items, "SaveDirectoryDetail", null, new { hdnPID = dir, hdnFlag = "0", hdnJson = JsonConvert.SerializeObject(new { P_ID = item, PARENT_ID = root, ITEM_NAME = "出厂合格证" }) })["result"]);
            // GetGrid takes an object with the directory id and returns markup that holds the
            // renamed item.
            Assert.Contains("出厂合格证", (string)admin.DirectMethod(A + "FileDirectory.aspx", "GetGrid", new object[] { new { id = dir } })["result"]);

            // content of the item
            string content = A + "DirectoryContent.aspx?ID=EAMS_DIR_CONTENT";
            // The datasource name is stored from the _text companion field, as the next read
            // shows.
            Assert.True((bool)admin.DirectMethod(content, "SaveDirectoryContent", null, new { hdnPID = item, hdnFlag = "1", hdnJson = "{\"DATASOURCE_TYPE\":\"FILE\",\"DATASOURCE\":\"1\"}", sbxDatasourceType = "FILE", sbxDatasource = "1", sbxDatasource_text = "设备台账" })["result"]);
            // Type FILE is listed with the description 附件, and the datasource with its stored
            // name.
            Assert.Equal("附件/设备台账", string.Join("|", admin.DirectEvent(content, "sreContent.Read", new { hdnPID = item })["data"].Select(r => r["DATASOURCE_TYPE_DSCR"] + "/" + r["DATASOURCE_NAME"])));

            // the template serves a category; a device of it gets the directory and files under its items
            string sort = New("S");
            // The category is made through the business class directly; it has no parameters, so
            // only its binding matters here.
            new bllDeviceClassification().InsertClassification(new EAM_DEVICE_SORT { SORT_ID = sort, SORT_NAME = "档案分类", PARENT_ID = "100000" }, "admin");
            // SaveNode binds the category, given as an argument, to the directory held in
            // hidDirectoryId.
            Assert.True((bool)admin.DirectMethod(A + "DeviceSortFileDirectoryConfig.aspx?PID=" + dir, "SaveNode", new object[] { sort }, new { hidDirectoryId = dir })["result"]);
            Assert.Contains("checked", admin.Get(A + "DeviceSortFileDirectoryConfig.aspx?PID=" + dir).Content.ReadAsStringAsync().Result);
            string no = New("D");
            // The device is inserted with P_ID equal to its number, so no then serves as the
            // device key.
            DbHelper.Execute("insert into EAM_DEVICE_INFO (P_ID, DEVICE_NO, DEVICE_NAME, SORT_ID) values (@no, @no, '档案设备', @sort)", new { no, sort });
            // The device's directory comes from the template bound to its category, so the renamed
            // item appears.
            Assert.Contains("出厂合格证", (string)admin.DirectMethod(A + "Archives.DeviceArchives.aspx", "RefreshDirectory", null, new { hdnDeviceId = no })["result"]);
            Assert.Contains("档案设备", admin.Get(A + "Archives.DeviceArchives.aspx").Content.ReadAsStringAsync().Result);

            // Opening the edit page for a device and item creates the link row queried next; the
            // query finds nothing without this request.
            admin.Get(A + "Archives.DeviceArchiveEdit.aspx?DeviceID=" + no + "&ItemID=" + item);
            string key = Scalar("select P_ID from EAM_DEVICE_DIRECTORYITEM where DEVICE_ID=@no and ITEM_ID=@item", new { no, item });
            MultipartFormDataContent upload = new MultipartFormDataContent { { new ByteArrayContent(Encoding.UTF8.GetBytes("certificate " + no)), "files", "cert.txt" } };
            // Files under a device item are plain attachments keyed by the link row's P_ID.
            new HttpClient(new HttpClientHandler { CookieContainer = admin.Cookies }) { BaseAddress = new Uri(SiteClient.Url) }.PostAsync("DMS/AttachmentUploadHandler.aspx?type=0&objectId=" + key, upload).Wait();
            // The file list returns in one of the updated regions, so every region is searched for
            // the file name.
            JObject files = (JObject)admin.DirectEvent(A + "Archives.DeviceArchives.aspx", "tpnlFileDirectory.Select", new { hdnDeviceId = no }, new { ItemId = item })["updates"];
            Assert.Contains(files.Properties(), f => ((string)f.Value).Contains("cert.txt"));
            string tree = (string)admin.DirectEvent(A + "DeviceLedger.aspx", "pnlDirectory.Activate", new { hdnPID = no })["updates"]["pnlDirectory"];
            // In the ledger's directory tree the download link has its ampersand HTML-encoded, and
            // the type value captured here is the file's id.
            string file = System.Text.RegularExpressions.Regex.Match(tree, "Download.aspx\\?type=([^&]+)&amp;flag=1").Groups[1].Value;
            // flag=1 switches Download.aspx from templates to stored files.
            Assert.Equal("certificate " + no, admin.Get(A + "Download.aspx?type=" + file + "&flag=1").Content.ReadAsStringAsync().Result);

            // Content must be removed through its own method; the root item below still refuses
            // deletion on its own.
            Assert.True((bool)admin.DirectMethod(A + "DirectoryContent.aspx", "DeleteDirectoryContent", new object[] { Scalar("select P_ID from EAM_DIRECTORY_CONTENT where DIRECTORY_ITEM_PID=@item", new { item }) })["result"]);
            Assert.False((bool)admin.DirectMethod(items, "DeleteDirectoryDetail", new object[] { root })["result"]);
            // Deleting the directory removes all its detail rows, root included.
            admin.DirectMethod(A + "FileDirectory.aspx", "DeleteDirectory", new object[] { dir });
            Assert.Equal("0", Scalar("select count(*) from EAM_DIRECTORY_DETAIL where DIRECTORY_ID=@dir", new { dir }));
            DbHelper.Execute("delete from EAM_DEVICE_INFO where P_ID=@no", new { no });
        }

        [Fact]
        public void SpareParts_ListedForTheDeviceAndDeleted()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string device = New("D"), part = New("A");
            // The part is linked to the device only through EAM_ATTACHMENT_DEVICE.
            DbHelper.Execute("insert into EAM_ATTACHMENT_INFO (ATTACHMENT_ID, ATTACHMENT_NO, ATTACHMENT_NAME, INVENTORY) values (@part, @part, '密封圈', 5); insert into EAM_ATTACHMENT_DEVICE values (@part, @device)", new { part, device });
            string page = A + "Archives.DeviceDirectoryContent.aspx?ID=EAMS_DEVICE_PART";
            string html = admin.Get(page).Content.ReadAsStringAsync().Result;
            Assert.Contains("EAMS_PART_EDIT", html);
            // 编辑 opens the editor on the chosen part, by the ObjectID it loads
            Assert.Contains("'&ObjectID=' + encodeURIComponent(id)", html);
            // Parts are read per device through hdnDeviceID.
            Assert.Equal(new[] { "密封圈" }, admin.DirectEvent(page, "sreSparePart.Read", new { hdnDeviceID = device })["data"].Select(r => (string)r["ATTACHMENT_NAME"]));
            // Deleting the selected part removes the part row itself, not only its link to the
            // device.
            admin.DirectMethod(page, "Delete", null, new { hdnDeviceID = device, gpnlSparePart_selected = part });
            Assert.Equal("0", Scalar("select count(*) from EAM_ATTACHMENT_INFO where ATTACHMENT_ID=@part", new { part }));
        }

        [Fact]
        public void SpotChecksStateAndPicker_ShowTheRows()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string no = New("D"), item = New("点检");
            DbHelper.Execute("insert into EAM_DEVICE_INFO (P_ID, DEVICE_NO, DEVICE_NAME) values (@no, @no, '点检设备'); insert into EAM_DEVICE_SPOTCHECK (P_ID, DEVICE_ID, CHECK_ITEM) values (@item, @no, @item)", new { no, item });
            Assert.Contains(item, admin.Get(A + "DeviceSpotCheck.aspx").Content.ReadAsStringAsync().Result);

            // The query is sent in lower case and still finds the upper-case number; start and
            // limit page the result.
            string picked = admin.Get("UserControls/Device/DeviceHandler.ashx?query=" + no.ToLower() + "&start=0&limit=10").Content.ReadAsStringAsync().Result;
            // The reply is not strict JSON (unquoted total, single-quoted device), so it is
            // compared as text.
            Assert.Equal("{total:1,'device':[{\"DEVICE_ID\":\"" + no + "\",\"DEVICE_NAME\":\"点检设备\"}]}", picked);

            // The state table is emptied first so the four rows below are its whole content.
            DbHelper.Execute("delete from EAM_DEVICE_STATE; insert into EAM_DEVICE_STATE values ('a','70','开机','1.2','50',1),('b','71','停机','1.3','0',2),('c','72','开机','1.4','60',3),('d','73','开机','1.5','70',4)");
            HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = admin.Cookies }) { BaseAddress = new Uri(SiteClient.Url) };
            // A page method called with a JSON body; ASP.NET wraps the return value under "d".
            string state = http.PostAsync(A + "DeviceStateManagement.aspx/getData", new StringContent("{}", Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
            // Element 1 of the result lists the state names in row order: 开机, 停机, 开机, 开机.
            Assert.Equal("[\"开机\",\"停机\",\"开机\",\"开机\"]", JObject.Parse(state)["d"][1].ToString(Formatting.None));
            // Removes the state rows, spot check and device this test added.
            DbHelper.Execute("delete from EAM_DEVICE_STATE; delete from EAM_DEVICE_SPOTCHECK where P_ID=@item; delete from EAM_DEVICE_INFO where P_ID=@no", new { no, item });
        }
    }
}
