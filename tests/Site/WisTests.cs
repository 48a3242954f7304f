using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using ALSAREL.Component.Data;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>Work reporting: alerts, NG reasons, inspection items, BOM versions, production plans.</summary>
    public class WisTests
    {
        private const string Wis = "WIS/";

        private static string Unique(int length = 8)
        {
            return Guid.NewGuid().ToString("N").Substring(0, length);
        }

        private static DataRow Row(string sql, object param)
        {
            DataTable dt = DbHelper.Query(sql, param);
            return dt.Rows.Count == 0 ? null : dt.Rows[0];
        }

        /// <summary>Posts a DirectEvent with the page's view state, as a browser's form post does (radio buttons are read from it).</summary>
        private static JObject WithViewState(SiteClient user, string path, string target, Dictionary<string, string> form)
        {
            string html = user.Get(path).Content.ReadAsStringAsync().Result;
            form["__VIEWSTATE"] = Regex.Match(html, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
            form["__DirectEvent"] = target;
            return user.Post(path, form);
        }

        [Fact]
        public void Alerts_TypeIsSavedWithItsEscalationChainAndDeletedWithIt()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string name = "故障" + Unique();
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(Wis + "CreateAlert.aspx?flag=0&alertid=", "BtnConfirm.Click", new { alert_name = name })));
            int id = Convert.ToInt32(DbHelper.Scalar("select alert_id from WIS_alert where alert_type=@name", new { name }));
            Assert.Contains(name, admin.DirectEvent(Wis + "AlertSet.aspx", "Store.Read")["updates"]["GridPanel"].ToString());

            string flow = Wis + "SetAlertProcess.aspx?alertid=" + id + "&alerttype=x";
            admin.DirectEvent(flow, "Button1.Click", new { PersonNum = "3", inputName_1 = "张三", inputUserNum_1 = "1001", flowID_1 = "", textMessage_1 = "请处理", inputDay_1 = "1", inputHour_1 = "2", inputMinute_1 = "5",
                inputName_2 = "系统管理员", inputUserNum_2 = "admin", flowID_2 = "", textMessage_2 = "升级", inputDay_2 = "", inputHour_2 = "", inputMinute_2 = "30", inputName_3 = "" });
            JArray chain = JArray.Parse((string)admin.DirectMethod(flow, "transferDtToJson", null)["result"]);
            Assert.Equal(new[] { "1:张三:1565", "2:系统管理员:30" }, chain.Select(r => r["flow_num"] + ":" + r["flow_username"] + ":" + r["permission_time"]));

            admin.DirectMethod(Wis + "AlertSet.aspx", "DeleteAlert", new object[] { id.ToString() });
            Assert.Equal(0L, Convert.ToInt64(DbHelper.Scalar("select (select count(*) from WIS_alert where alert_id=@id) + (select count(*) from WIS_alertflow where alter_id=@id)", new { id })));
        }

        [Fact]
        public void Alerts_UnsolvedAlertEscalatesToTheNextHandlerUntilTheLast()
        {
            int id = Convert.ToInt32(DbHelper.Scalar("insert into WIS_alert (alert_type) values ('停机'); select last_insert_id();"));
            DbHelper.Execute("insert into WIS_alertflow (alter_id, flow_num, flow_username, flow_userid, flow_msg) values (@id, 1, '张三', '1001', '请处理'), (@id, 2, '系统管理员', 'admin', '升级')", new { id });
            int op = Convert.ToInt32(DbHelper.Scalar("insert into WIS_alertop (alert_id, flow_num, flow_username, flow_userid, flow_msg, start_username, current_state, start_time) "
                + "values (@id, 1, '张三', '1001', '请处理', '李四', '已启动', now() - interval 125 minute); select last_insert_id();", new { id }));
            SiteClient zhangsan = SiteClient.SignedIn("ZHANGSAN", "123456");
            Assert.Contains("\"alertop_id\":" + op + ",", WebUtilityDecode(zhangsan.DirectEvent(Wis + "AlertManager.aspx", "Store1.Read")["updates"]["GridPanel1"]));

            string start = DateTime.Now.AddMinutes(-125).ToString("yyyy-MM-dd HH:mm:ss");
            string status = Wis + "AlertStatusSet.aspx?flowMsg=m&alertType=t&startUsername=s&startTime=" + Uri.EscapeDataString(start) + "&alertid=" + id + "&alertopid=";
            JObject answer = WithViewState(zhangsan, status + op + "&flowNum=1", "Button1.Click", new Dictionary<string, string> { { "state", "3" } });
            Assert.Contains("topWindow.close", (string)answer["script"]);
            DataRow first = Row("select * from WIS_alertop where alertop_id=@op", new { op });
            Assert.Equal("未解决，报后续处理人", first["current_state"]);
            Assert.InRange(Convert.ToInt32(first["dispos_num"]), 124, 126);
            DataRow next = Row("select * from WIS_alertop where alert_id=@id and flow_num=2", new { id });
            Assert.Equal(new object[] { "已启动", "admin", "李四" }, new[] { next["current_state"], next["flow_userid"], next["start_username"] });
            Assert.Contains("2小时", WebUtilityDecode(zhangsan.DirectEvent(Wis + "AlertManager.aspx", "Store2.Read")["updates"]["GridPanel2"]));

            answer = WithViewState(SiteClient.SignedIn("admin", "admin123"), status + next["alertop_id"] + "&flowNum=2", "Button1.Click", new Dictionary<string, string> { { "state", "3" } });
            Assert.Contains("没有后续处理人", SiteClient.Messages(answer));
            Assert.Equal("已启动", Row("select current_state from WIS_alertop where alertop_id=@a", new { a = next["alertop_id"] })[0]);
        }

        private static string WebUtilityDecode(JToken html)
        {
            return System.Net.WebUtility.HtmlDecode((string)html);
        }

        [Fact]
        public void NgReasons_CodeMustBeANumberNotUsedByAnotherReason()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string code = new Random().Next(100000, 999999).ToString(), other = (int.Parse(code) + 1).ToString();
            Assert.Contains("编号必须为整数", SiteClient.Messages(admin.DirectEvent(Wis + "CreateNgReason.aspx", "BtnEditNgReason.Click", new { ngcode = "A" + code, ngreason = "划伤" })));
            admin.DirectEvent(Wis + "CreateNgReason.aspx", "BtnEditNgReason.Click", new { ngcode = code, ngreason = "划伤" });
            admin.DirectEvent(Wis + "CreateNgReason.aspx", "BtnEditNgReason.Click", new { ngcode = other, ngreason = "压痕" });
            Assert.Contains("编号已存在", SiteClient.Messages(admin.DirectEvent(Wis + "CreateNgReason.aspx", "BtnEditNgReason.Click", new { ngcode = code, ngreason = "重复" })));
            string id = Convert.ToString(DbHelper.Scalar("select ng_id from WIS_ngreason where ngcode=@code", new { code }));

            Assert.Contains("编号已存在", SiteClient.Messages(admin.DirectEvent(Wis + "NgReasonEdit.aspx?ID=" + id, "BtnEditNgReason.Click", new { ngcode = other, ngreason = "x" })));
            admin.DirectEvent(Wis + "NgReasonEdit.aspx?ID=" + id, "BtnEditNgReason.Click", new { ngcode = code, ngreason = "划痕" });
            Assert.Equal("划痕", DbHelper.Scalar("select ngreason from WIS_ngreason where ng_id=@id", new { id }));
            Assert.Contains("refreshTree", (string)admin.DirectMethod(Wis + "BadReasonSet.aspx", "DeleteNgReason", new object[] { id })["script"]);
            Assert.Equal(1L, Convert.ToInt64(DbHelper.Scalar("select count(*) from WIS_ngreason where ngcode in (@code, @other)", new { code, other })));
            Assert.Equal(1L, Convert.ToInt64(DbHelper.Scalar("select count(*) from WELVALIA_LOG where LOG_APP='WIS' and LOG_TYPE=103 and LOG_CONTENT=@c", new { c = "删除数据:" + id })));
        }

        [Fact]
        public void InspectionItems_AreAddedEditedAndDeleted()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string code = Unique();
            admin.DirectEvent(Wis + "QualityInspectionEdit.aspx?checktype_id=null", "BtnEditQualityInspection.Click", new { typecode = code, typename = "外径" });
            string id = (string)DbHelper.Scalar("select checktype_id from WIS_checktype where typecode=@code", new { code });
            admin.DirectEvent(Wis + "QualityInspectionEdit.aspx?checktype_id=" + id, "BtnEditQualityInspection.Click", new { typecode = code, typename = "内径" });
            Assert.Contains("内径", admin.Get(Wis + "QualityInspectionEdit.aspx?checktype_id=" + id).Content.ReadAsStringAsync().Result);
            Assert.DoesNotContain(code, (string)admin.DirectMethod(Wis + "QualityInspectionSetting.aspx", "DeleteCheckType", new object[] { id })["updates"]["gpnl"]);
        }

        [Fact]
        public void Plans_AreCreatedEditedReleasedAndStateChangesWaitForRunningOrders()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string material = "P" + Unique(), code = "JH" + Unique();
            DbHelper.Execute("insert into BOM_MATERIAL (MATERIAL_ID, MATERIAL_NAME, MATERIAL_RESOURCE_DSCR, MATERIAL_TYPE, MATERIAL_TYPE_DSCR, UNIT) values (@material, '泵体', '自制', '3', '成品', '台')", new { material });
            Assert.Contains(material, admin.Get(Wis + "CreatePplan.aspx").Content.ReadAsStringAsync().Result);
            Assert.Contains("泵体", (string)admin.DirectMethod(Wis + "CreatePplan.aspx", "loadBomInfomation", null, new { material_id = material })["updates"]["material_name"]);
            var plan = new { pplan_code = code, material_id = material, pplan_num = "10", material_name = "泵体", material_type = "成品", current_num = "", pplan_start = "2026-12-01", pplan_complete = "2026-12-20", txtnotes = "急" };
            admin.DirectEvent(Wis + "CreatePplan.aspx", "EditUserInfo.Click", plan);
            Assert.Contains("计划号已存在", SiteClient.Messages(admin.DirectEvent(Wis + "CreatePplan.aspx", "EditUserInfo.Click", plan)));

            string edit = Wis + "EditPplan.aspx?ID=" + code;
            Assert.Contains("value=\"3\"", admin.Get(edit).Content.ReadAsStringAsync().Result);
            Assert.Contains("成品", (string)admin.DirectMethod(edit, "loadBomInfomation", null, new { material_id = material, material_id_text = material })["updates"]["material_type"]);
            Assert.Contains("计划数量必须为整数", SiteClient.Messages(admin.DirectEvent(edit, "EditUserInfo.Click", new { pplan_code = code, material_id = material, pplan_num = "", pplan_start = "2026-12-01", pplan_complete = "2026-12-21", txtnotes = "改" })));
            admin.DirectEvent(edit, "EditUserInfo.Click", new { pplan_code = code, material_id = material, pplan_num = "12", material_name = "泵体", material_type = "3", current_num = "", pplan_start = "2026-12-01", pplan_complete = "2026-12-21", txtnotes = "改" });
            DataRow row = Row("select * from WIS_pplan where pplan_code=@code", new { code });
            Assert.Equal(new object[] { 12, "3", "改", 1 }, new[] { row["pplan_num"], row["jh_material_type"], row["notes"], row["typeid"] });

            string page = Wis + "ProductPlan.aspx";
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            admin.DirectMethod(page, "setPgState", new object[] { code, 2 });
            Assert.Contains(code, (string)admin.DirectEvent(page, "store1.Read", new { dfStart1 = today, dfEnd1 = today })["updates"]["GridPanel1"]);
            DbHelper.Execute("insert into WIS_pg (pg_code, pplan_code, pgtype) values (@pg, @code, 1), (@pg, @code, 0)", new { pg = "PG" + Unique(), code });
            Assert.Contains("还有正在加工的工单", SiteClient.Messages(admin.DirectMethod(page, "SetPplanState", new object[] { code, 4 })));
            Assert.Equal(2, Convert.ToInt32(DbHelper.Scalar("select typeid from WIS_pplan where pplan_code=@code", new { code })));

            DbHelper.Execute("update WIS_pg set pgtype=3 where pplan_code=@code and pgtype=1", new { code });
            admin.DirectMethod(page, "SetPplanState", new object[] { code, 6 });
            Assert.Equal("6:3,3", Convert.ToString(DbHelper.Scalar("select concat(p.typeid, ':', group_concat(g.pgtype)) from WIS_pplan p join WIS_pg g on g.pplan_code=p.pplan_code where p.pplan_code=@code", new { code })));
            admin.DirectMethod(page, "reStart", new object[] { code });
            admin.DirectMethod(page, "setPgState_1", new object[] { code, 1 });
            Assert.Equal("2:1:0,0", Convert.ToString(DbHelper.Scalar("select concat(p.typeid, ':', p.pgtypeid, ':', group_concat(g.pgtype)) from WIS_pplan p join WIS_pg g on g.pplan_code=p.pplan_code where p.pplan_code=@code", new { code })));
            Assert.Contains("refreshTree", (string)admin.DirectMethod(page, "DeletePplan", new object[] { code })["script"]);
            Assert.Null(DbHelper.Scalar("select pplan_code from WIS_pplan where pplan_code=@code", new { code }));
        }

        private static string Material(string name, string type = "半成品", string resource = "自制")
        {
            string id = "M" + Unique();
            DbHelper.Execute("insert into BOM_MATERIAL (MATERIAL_ID, MATERIAL_NAME, MATERIAL_RESOURCE_DSCR, MATERIAL_TYPE_DSCR, UNIT) values (@id, @name, @resource, @type, '件')", new { id, name, resource, type });
            return id;
        }

        /// <summary>Posts an Excel workbook (Sheet1 with the given rows) to an upload DirectEvent as a browser's multipart form does.</summary>
        private static JObject Upload(SiteClient user, string path, string button, params string[][] rows)
        {
            IWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++) row.CreateCell(c).SetCellValue(rows[r][c]);
            }
            MemoryStream file = new MemoryStream();
            book.Write(file);
            MultipartFormDataContent form = new MultipartFormDataContent();
            form.Add(new StringContent(""), "__EVENTTARGET");
            form.Add(new StringContent(button + ".Click"), "__DirectEvent");
            form.Add(new ByteArrayContent(file.ToArray()), "fufDevice", "import.xls");
            HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = user.Cookies }) { BaseAddress = new Uri(SiteClient.Url) };
            return JObject.Parse(http.PostAsync(path, form).Result.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void BomVersions_OneDefaultPerMaterialLinesCopyAndImport()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string product = Material("换热器"), part = Material("筒体"), steel = Material("钢板", "原材料", "采购");
            string page = Wis + "WisBomVersion.aspx";
            admin.DirectMethod(page, "GetBomMaterialInfo", new object[] { product });
            admin.DirectEvent(Wis + "WisAddBomversion.aspx?BomMaterialId=" + product, "btnSave.Click", new { txtMaterialId = product, txtVersion = "2.0", IsDefault = "是" });
            Func<string> versions = () => string.Join(",", DbHelper.Query("select concat(version, ':', isdefault) from WIS_bomversion where material_id=@product order by bomver_id", new { product }).Rows.Cast<DataRow>().Select(r => r[0]));
            Assert.Equal("1.0:0,2.0:1", versions());
            int first = Convert.ToInt32(DbHelper.Scalar("select bomver_id from WIS_bomversion where material_id=@product and version='1.0'", new { product }));
            int second = Convert.ToInt32(DbHelper.Scalar("select bomver_id from WIS_bomversion where material_id=@product and version='2.0'", new { product }));
            admin.DirectEvent(Wis + "WisEditBomversion.aspx?bomverid=" + first, "btnSave.Click", new { txtMaterialId = product, txtVersion = "1.1", IsDefault = "是" });
            Assert.Equal("1.1:1,2.0:0", versions());

            string add = Wis + "WisAddBombill.aspx?BomverId=" + first + "&MaterialId=" + product;
            Assert.Contains("value=\"" + part + "\"", admin.Get(add).Content.ReadAsStringAsync().Result);
            admin.DirectEvent(add, "btnSave.Click", new { material_id = part, txtSingleNum = "2", hdnJson = "{}" });
            Assert.Contains("保存失败", SiteClient.Messages(admin.DirectEvent(add, "btnSave.Click", new { material_id = part, txtSingleNum = "3", hdnJson = "{}" })));
            admin.DirectMethod(page, "GetBomMaterialInfo", new object[] { part });
            int partVersion = Convert.ToInt32(DbHelper.Scalar("select bomver_id from WIS_bomversion where material_id=@part", new { part }));
            admin.DirectEvent(Wis + "WisAddBombill.aspx?BomverId=" + partVersion + "&MaterialId=" + part, "btnSave.Click", new { material_id = steel, txtSingleNum = "4", hdnJson = "{}" });
            JArray level = (JArray)admin.DirectEvent(page, "treeStore.Read", new { node = "0#" + product + "#root" })["data"];
            Assert.Equal(part + "(筒体)", (string)level.Single()["text"]);
            Assert.Equal(steel + "(钢板)", (string)admin.DirectEvent(page, "treeStore.Read", new { node = (string)level[0]["id"] })["data"][0]["text"]);

            Assert.Equal("ok", (string)admin.DirectMethod(page, "CheckBom", new object[] { product, second.ToString() })["result"]);
            Assert.Equal(1, (int)admin.DirectMethod(page, "CopytBomversion", new object[] { product, first.ToString(), product, second.ToString() }, new { BomversionId = second })["result"]);
            Assert.Equal(-1, (int)admin.DirectMethod(page, "CopytBomversion", new object[] { product, first.ToString(), part, partVersion.ToString() }, new { BomversionId = partVersion })["result"]);
            Assert.Contains("请先删除物料组成", SiteClient.Messages(admin.DirectMethod(page, "DeleteBomversion", new object[] { second }, new { BomMaterialIds = product })));
            string lines = JArray.FromObject(DbHelper.Query("select bombill_id from WIS_bombill where bomver_id=@second", new { second })).ToString();
            admin.DirectMethod(page, "DeleteBomBill", new object[] { lines }, new { BomversionId = second });

            string import = Wis + "BomImport.aspx?BomverId=" + second;
            string preview = (string)Upload(admin, import, "btnUpload", new[] { "序号", "物料编号", "组成数量" }, new[] { "1", steel, "6" })["updates"]["gpnlDataDetail"];
            Assert.Contains(steel, preview);
            admin.DirectEvent(import, "btnImport.Click", new { hdnJson = "[{\"material_id\":\"" + steel + "\",\"single_num\":\"6\"}]" });
            Assert.Equal(product + ">" + steel + ":6", Convert.ToString(DbHelper.Scalar("select concat(parent_id, '>', material_id, ':', single_num) from WIS_bombill where bomver_id=@second", new { second })));
        }

        [Fact]
        public void Routing_StepsAreSavedWithTheirStandardTimeCopiedImportedAndDeletedWithTheirFiles()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string product = Material("换热器"), other = Material("筒体"), page = Wis + "ProcessControl.aspx";
            admin.DirectMethod(page, "GetBomMaterialInfo", new object[] { product });
            admin.DirectMethod(page, "GetBomMaterialInfo", new object[] { other });
            Func<string, int> version = m => Convert.ToInt32(DbHelper.Scalar("select bomver_id from WIS_bomversion where material_id=@m", new { m }));
            int v = version(product), target = version(other);
            string step = "[{\"bomver_id\":\"" + v + "\",\"material_id\":\"" + product + "\",\"process_code\":\"10\",\"process_name\":\"下料\",\"dept_name\":\"机加车间\",\"hour\":\"1.5\",\"hourunit\":\"小时\",\"ischeck\":\"是\",\"isprepare\":\"否\"}]";
            admin.DirectMethod(page, "save_click", new object[] { step });
            DataRow saved = Row("select * from WIS_processbill where bomver_id=@v", new { v });
            Assert.Equal(new object[] { 5400.0, 1, 0, "WIS_MACHINING" }, new[] { saved["standhour"], saved["ischeck"], saved["isprepare"], saved["dept_id"] });
            int id = Convert.ToInt32(saved["probill_id"]);
            admin.DirectEvent(page, "Store3.Sync", new { bomverid = v, action = "Update", data = "[{\"probill_id\":" + id + ",\"process_code\":\"10\",\"process_name\":\"下料\",\"hour\":\"30\",\"hourunit\":\"分钟\",\"ischeck\":0,\"isprepare\":1}]" });
            Assert.Equal(1800.0, DbHelper.Scalar("select standhour from WIS_processbill where probill_id=@id", new { id }));

            Assert.Equal("ok", (string)admin.DirectMethod(page, "CheckProces", new object[] { target.ToString() })["result"]);
            admin.DirectMethod(page, "CopyProduce", new object[] { v.ToString(), product, other, target.ToString() });
            Assert.Equal("no", (string)admin.DirectMethod(page, "CheckProces", new object[] { target.ToString() })["result"]);
            string import = Wis + "ProcessImport.aspx?BomverId=" + target + "&materialid=" + other;
            Assert.Contains("装配", (string)Upload(admin, import, "btnUpload", new[] { "序号", "工序号", "工序名称", "工序名描述", "单位工时", "工时单位", "是否必检", "是否准备工序" },
                new[] { "1", "20", "装配", "总装", "2", "分钟", "是", "否" })["updates"]["gpnlDataDetail"]);
            admin.DirectEvent(import, "btnImport.Click", new { hdnJson = "[{\"process_code\":\"20\",\"process_name\":\"装配\",\"hour\":\"2\",\"hourunit\":\"分钟\",\"ischeck\":\"1\",\"isprepare\":\"0\"}]" });
            Assert.Equal("10:下料:1800,20:装配:120", Convert.ToString(DbHelper.Scalar("select group_concat(concat(process_code, ':', process_name, ':', standhour) order by process_code) from WIS_processbill where bomver_id=@target", new { target })));
            // A step added from the process catalogue keeps the catalogue's process id.
            admin.DirectEvent(Wis + "ProcessControlEditAll.aspx?MeterialID=" + product + "&bomverID=" + v, "btnSave.Click", null, new { Values = "[{\"PROCESS_ID\":\"P01\",\"PROCESS_NAME\":\"切割\","
                + "\"PROCESS_DSCR\":\"数控切割\",\"process_code\":\"30\",\"hour\":\"1\",\"hourunit\":\"分钟\",\"ischeck\":\"否\",\"isprepare\":\"否\"}]" });
            Assert.Equal("P01", DbHelper.Scalar("select process_id from WIS_processbill where bomver_id=@v and process_code='30'", new { v }));

            admin.DirectEvent(Wis + "ProcessUploadFile.aspx?materialID=" + product + "&probillID=" + id, "SaveInfo.Click", new { Version = "A", IsDefault = "是", DocType = "操作说明" });
            int file = Convert.ToInt32(DbHelper.Scalar("select prof_id from WIS_processfile where probill_id=@id", new { id }));
            DbHelper.Execute("insert into DMS_ATTACHMENT (FILE_ID, OBJECT_ID, OBJECT_TYPE, FILE_NAME, FILE_PATH) values (@f, @o, 20, 'a.pdf', 'x')", new { f = Guid.NewGuid().ToString(), o = product + "_probill" + id + "_profid" + file });
            Assert.Contains("请先删除工序", SiteClient.Messages(admin.DirectEvent(page, "btnDelVersion.Click", null, new { Values = "[{\"bomver_id\":\"" + v + "\"}]" })));
            admin.DirectMethod(page, "deleteProcess_1", new object[] { "[{\"probill_id\":\"" + id + "\",\"material_id\":\"" + product + "\"}]" }, new { bomverid = v });
            Assert.Equal(0L, Convert.ToInt64(DbHelper.Scalar("select (select count(*) from WIS_processbill where probill_id=@id) + (select count(*) from WIS_processfile where prof_id=@file) "
                + "+ (select count(*) from DMS_ATTACHMENT where OBJECT_ID=@o)", new { id, file, o = product + "_probill" + id + "_profid" + file })));
        }

        [Fact]
        public void InspectionParameters_OfAStepAreSavedUpdatedAndDeleted()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string type = "长度" + Unique(4);
            DbHelper.Execute("insert into WIS_checktype values (@id, @code, @type)", new { id = Guid.NewGuid().ToString(), code = Unique(4), type });
            int step = Convert.ToInt32(DbHelper.Scalar("insert into WIS_processbill (bomver_id, process_code, process_name) values (0, '10', '车削'); select last_insert_id();"));
            string page = Wis + "parameterSetting.aspx?_probillid=" + step + "&process_code=10&process_name=" + Uri.EscapeDataString("车削");
            Assert.Contains(type, admin.Get(page).Content.ReadAsStringAsync().Result);
            admin.DirectEvent(page, "btnSave.Click", null, new { Values = "[{\"probill_id\":\"" + step + "\",\"typename\":\"" + type + "\",\"stdvalue\":\"10\",\"big\":\"10.5\",\"small\":\"9.5\",\"unit\":\"mm\"}]" });
            string ckp = (string)DbHelper.Scalar("select ckp_id from WIS_checkprocess where probill_id=@step", new { step });
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(page, "btnSave.Click", null, new { Values = "[{\"ckp_id\":\"" + ckp + "\",\"probill_id\":\"" + step + "\",\"typename\":\"" + type + "\",\"big\":\"11\"}]" })));
            Assert.Equal("11:9.5", Convert.ToString(DbHelper.Scalar("select concat(big, ':', small) from WIS_checkprocess where ckp_id=@ckp", new { ckp })));
            admin.DirectMethod(page, "Delete", new object[] { ckp });
            Assert.Null(DbHelper.Scalar("select ckp_id from WIS_checkprocess where ckp_id=@ckp", new { ckp }));
        }

        [Fact]
        public void ProductDocuments_OneDefaultPerTypeAndDeletedWithTheirFiles()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string product = Material("换热器", "成品"), edit = Wis + "UploadBomDocEdit.aspx?ID=" + product;
            Assert.Contains(product, admin.Get(Wis + "UploadBomDoc.aspx").Content.ReadAsStringAsync().Result);
            // two pages opened at once, each with a file uploaded: each record keeps its own
            Func<string> opened = () => Regex.Match(admin.Get(edit).Content.ReadAsStringAsync().Result, "value=\"(" + product + "_No\\w+)\"").Groups[1].Value;
            string pageA = opened(), pageB = opened();
            foreach (string o in new[] { pageA, pageB })
                DbHelper.Execute("insert into DMS_ATTACHMENT (FILE_ID, OBJECT_ID, OBJECT_TYPE, FILE_NAME, FILE_PATH) values (@f, @o, 10, 'a.pdf', 'x')", new { f = Guid.NewGuid().ToString(), o });
            admin.DirectEvent(edit, "SaveInfo.Click", new { Version = "A", IsDefault = "是", DocType = "产品图档", hidObjectID = pageA });
            admin.DirectEvent(edit, "SaveInfo.Click", new { Version = "B", IsDefault = "是", DocType = "产品图档", hidObjectID = pageB });
            Func<string> files = () => string.Join(",", DbHelper.Query("select concat(version, typeid, isdefault) from WIS_productfile where material_id=@product order by pf_id", new { product }).Rows.Cast<DataRow>().Select(r => r[0]));
            Assert.Equal("A10,B11", files());
            Assert.Equal("1,1", string.Join(",", DbHelper.Query("select (select count(*) from DMS_ATTACHMENT a where a.OBJECT_ID=concat(f.material_id, '_No', f.pf_id)) from WIS_productfile f "
                + "where f.material_id=@product order by f.pf_id", new { product }).Rows.Cast<DataRow>().Select(r => r[0])));
            int first = Convert.ToInt32(DbHelper.Scalar("select min(pf_id) from WIS_productfile where material_id=@product", new { product }));
            admin.DirectEvent(Wis + "UploadBomDocEdit1.aspx?ID=" + product + "&pfid=" + first, "SaveInfo.Click", new { Version = "A2", IsDefault = "是", DocType = "检验说明" });
            Assert.Equal("A231,B11", files());

            DbHelper.Execute("insert into DMS_ATTACHMENT (FILE_ID, OBJECT_ID, OBJECT_TYPE, FILE_NAME, FILE_PATH) values (@f, @o, 10, 'a.pdf', 'x')", new { f = Guid.NewGuid().ToString(), o = product + "_No" + first });
            Assert.Contains("删除成功", SiteClient.Messages(admin.DirectEvent(Wis + "UploadBomDoc.aspx", "deletedoc.Click", new { Materialid = product }, new { pfid = first.ToString() })));
            Assert.Equal("B11", files());
            Assert.Equal(0L, Convert.ToInt64(DbHelper.Scalar("select count(*) from DMS_ATTACHMENT where OBJECT_ID=@o", new { o = product + "_No" + first })));
        }

        [Fact]
        public void WholeSetRatio_ExplodesTheBomCreatesPlansAndExportsThePurchaseList()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string product = Material("换热器", "成品"), part = Material("筒体"), steel = Material("钢板", "原材料", "采购"), page = Wis + "ProductWholeSetRatio.aspx";
            int v = Convert.ToInt32(DbHelper.Scalar("insert into WIS_bomversion (material_id, version, isdefault) values (@product, '1.0', 1), (@part, '1.0', 1); select last_insert_id();", new { product, part }));
            DbHelper.Execute("insert into WIS_bombill (bomver_id, parent_id, material_id, single_num) values (@v, @product, @part, 2), (@v2, @part, @steel, 3)", new { v, v2 = v + 1, product, part, steel });
            Assert.Contains(product, admin.Get(Wis + "BomMaterialVersionList.aspx").Content.ReadAsStringAsync().Result);

            JArray first = JArray.Parse((string)admin.DirectMethod(page, "getJsonForTable", new object[] { "[{\"materialId\":\"" + product + "\",\"planNum\":\"5\"}]" }, new { currentBomLevel = "1", currentVerid = v })["result"][0]);
            Assert.Equal(new[] { product + "=5", part + "=2" }, first.Select(r => (string)(r["key"] ?? r["material_id"]) + "=" + (string)(r["value"] ?? r["single_num"])));
            JArray second = JArray.Parse((string)admin.DirectMethod(page, "getJsonForTable", new object[] { "[{\"materialId\":\"" + part + "\",\"planNum\":\"6\"},{\"materialId\":\"" + part + "\",\"planNum\":\"4\"}]" }, new { currentBomLevel = "2" })["result"][0]);
            Assert.Equal(new[] { part + "=10", steel + "=3" }, second.Select(r => (string)(r["key"] ?? r["material_id"]) + "=" + (string)(r["value"] ?? r["single_num"])));
            JToken whole = admin.DirectMethod(page, "getWholeTableJson", new object[] { "[{\"materialId\":\"" + part + "\",\"planNum\":\"10\"},{\"materialId\":\"" + steel + "\",\"planNum\":\"30\"}]" })["result"];
            Assert.Equal(part, (string)JArray.Parse((string)whole[0]).Single()["MATERIAL_ID"]);
            string bought = (string)whole[1];
            Assert.Equal("30", (string)JArray.Parse(bought).Single()["planNum"]);

            admin.DirectMethod(page, "insertPlan", new object[] { "[{\"MATERIAL_ID\":\"" + part + "\",\"planNum\":\"10\"}]" }, new { planStart = "2026-12-20", planEnd = "2026-12-30", productHouose = "WIS_ASSEMBLY" });
            DataRow plan = Row("select * from WIS_pplan where jh_material_id=@part", new { part });
            Assert.Equal(new object[] { 10, "WIS_ASSEMBLY", "\\", 1 }, new[] { plan["pplan_num"], plan["org_id"], plan["xs_code"], plan["typeid"] });
            Assert.StartsWith("JH", (string)plan["pplan_code"]);

            HttpResponseMessage file = admin.Raw(page, new { __DirectEvent = "Button1.Click", jsonStrTmp2 = bought });
            ISheet sheet = new HSSFWorkbook(file.Content.ReadAsStreamAsync().Result).GetSheet("采购计划表");
            Assert.Equal(new[] { steel, "钢板", "30" }, new[] { 0, 1, 5 }.Select(c => sheet.GetRow(1).GetCell(c).StringCellValue));
        }
    }
}
