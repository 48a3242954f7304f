/*
 * Exercises the quality pages as an inspector whose station covers the seeded material categories,
 * combining page calls with direct inserts and business classes to set up the data. ArrivalRow
 * seeds a pending arrival instruction and reads it back from the pending grid with the inspector's
 * counts filled in. Judged finds a row in the judged grid, and Instruction reads an instruction's
 * STATUS back. Judging sets an instruction to status 1 and creates a storage order for the
 * qualified count along with nonconformity records for the rejects. Revoking undoes all of that,
 * and is refused once the stock is booked or the reject has been handled. Manufacturing
 * instructions also move the order's process status between J7 and J8.
 */
using System;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Bussiness.MMS;
using ALSAREL.Core.Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>Quality: analyses and items, arrival and manufacturing inspection of the station's inspector, nonconformity records.</summary>
    public class QmsTests
    {
        /// <summary>
        /// The pending and judged grids for arrivals and for manufacturing, each with save and
        /// revoke methods.
        /// </summary>
        private const string Arrival = "QMS/ArrivalQuality.aspx", Manufacture = "QMS/ManufactureQuality.aspx";
        /// <summary>
        /// This account's station sees the seeded plate category, which the arrival tests depend
        /// on.
        /// </summary>
        private readonly SiteClient inspector = SiteClient.SignedIn("ZHANGSAN", "123456");

        /// <summary>A pending arrival of the seeded plate (its category is on the inspector's station), as the pending grid shows it.</summary>
        private JObject ArrivalRow(int qualified, int unqualified)
        {
            string id = Guid.NewGuid().ToString("N");
            // A pending (STATUS 0) instruction with ORDER_TYPE 1; manufacturing instructions use
            // 2. MATERIAL_NUM and TEST_NUM are 10, and callers split them as 8+2, 10+0 and 7+3.
            // The fixed ITEM_ID '2' comes back on the storage order.
            DbHelper.Execute("insert into QMS_INSTRUCTION (P_ID, ITEM_ID, ORDER_ID, MATERIAL_ID, MATERIAL_NAME, MATERIAL_NUM, TEST_NUM, ORDER_TYPE, SEQ_NO, STATUS) values (@id, '2', @order, 'GB_6_Q235', '钢板', 10, 10, 1, 2, 0)",
                new { id, order = "PO" + id.Substring(0, 8) });
            // Single requires the row to appear exactly once in the pending grid, which fails if
            // the inspector's station cannot see it.
            JObject row = (JObject)inspector.DirectEvent(Arrival, "sreUnQuality.Read")["data"].Single(r => (string)r["P_ID"] == id);
            // The counts and reason the inspector would type into the grid before saving.
            row["QUALIFIED_NUM"] = qualified;
            row["UNQUALIFIED_NUM"] = unqualified;
            row["UNQUALIFIED_REASON"] = "划伤";
            return row;
        }

        /// <summary>
        /// Returns null when the row is absent. Arrival rows are matched by P_ID, manufacturing
        /// rows by INSTRUCTION_P_ID.
        /// </summary>
        private static JObject Judged(SiteClient c, string page, string key, string id)
        {
            return (JObject)c.DirectEvent(page, "sreQuality.Read")["data"].SingleOrDefault(r => (string)r[key] == id);
        }

        private static string Instruction(string id)
        {
            // Convert.ToString turns the numeric status into "0" or "1" for comparison.
            return Convert.ToString(DbHelper.Scalar("select STATUS from QMS_INSTRUCTION where P_ID=@id", new { id }));
        }

        [Fact]
        public void Arrival_JudgedRowMovesToTheJudgedList_RevokeRestoresIt()
        {
            JObject row = ArrivalRow(8, 2);
            string id = (string)row["P_ID"];
            // SaveUnQuality takes the judged rows as a JSON array string.
            inspector.DirectMethod(Arrival, "SaveUnQuality", new object[] { new JArray(row).ToString() });
            Assert.Equal("1", Instruction(id));
            // The storage order shares the instruction's P_ID and carries only the qualified
            // count, 8 of 10. ItemArray is compared by type, so the columns must read as string,
            // string and double.
            Assert.Equal(new object[] { row["ORDER_ID"].ToString(), "2", 8.0 }, DbHelper.Query("select ORDER_ID, ITEM_ID, STORAGE_NUM from WMS_STORAGE_ORDER where P_ID=@id", new { id }).Rows[0].ItemArray);
            // Expected total 2: one deal record holding the 2 rejects, plus one row in
            // PMS_UNQUALIFIED_RECORD_DEAL.
            Assert.Equal(2L, DbHelper.Scalar("select (select count(*) from QMS_UNQUALIFIED_DEAL_RECORD where P_ID=@id and UNQUALIFIED_NUM=2) + (select count(*) from PMS_UNQUALIFIED_RECORD_DEAL where P_ID=@id)", new { id }));
            JObject judged = Judged(inspector, Arrival, "P_ID", id);
            Assert.Equal(8, (int)judged["QUALIFIED_NUM"]);
            // Revokes the judgement by posting back the row as the judged grid shows it.
            inspector.DirectMethod(Arrival, "DelQuality", new object[] { new JArray(judged).ToString() });
            Assert.Equal("0", Instruction(id));
            Assert.Equal(0L, DbHelper.Scalar("select count(*) from WMS_STORAGE_ORDER where P_ID=@id", new { id }));
            Assert.Equal(0L, DbHelper.Scalar("select (select count(*) from QMS_UNQUALIFIED_DEAL_RECORD where P_ID=@id) + (select count(*) from QMS_UNQUALIFIED_RECORD where P_ID=@id)", new { id }));
        }

        [Fact]
        public void Arrival_RevokeRefusedOnceStockIsBookedOrTheRejectIsHandled()
        {
            // Both rows are judged in one call; one has no rejects, the other has 3.
            JObject booked = ArrivalRow(10, 0), handled = ArrivalRow(7, 3);
            inspector.DirectMethod(Arrival, "SaveUnQuality", new object[] { new JArray(booked, handled).ToString() });
            // Marks the first storage order as booked directly in the database.
            DbHelper.Execute("update WMS_STORAGE_ORDER set STATUS=1 where P_ID=@id", new { id = (string)booked["P_ID"] });
            JObject answer = inspector.DirectMethod(Arrival, "DelQuality", new object[] { new JArray(Judged(inspector, Arrival, "P_ID", (string)booked["P_ID"])).ToString() });
            // The exact refusal text for a revoke after stock has been booked.
            Assert.Equal("存在物料已经入库，此物料无法撤销！", SiteClient.Messages(answer));
            // Finds the reject in the undealt grid, marks it handled with a deal condition, and
            // posts the whole record as hdnJson.
            JObject record = (JObject)inspector.DirectEvent("QMS/UnQualityDealRecord.aspx", "sreArrivalUnDeal.Read")["data"].Single(r => (string)r["P_ID"] == (string)handled["P_ID"]);
            record["STATUS"] = "1";
            record["DEAL_CONDITION"] = "退货";
            Assert.Equal("<font color='green'>保存成功！</font>", SiteClient.Messages(inspector.DirectEvent("QMS/UnQualityDealRecord.aspx", "Button1.Click", new { hdnJson = record.ToString() })));
            // The handled reject must move to the dealt grid with its deal condition.
            Assert.Contains(inspector.DirectEvent("QMS/UnQualityDealRecord.aspx", "sreArrivalDeal.Read")["data"], r => (string)r["P_ID"] == (string)handled["P_ID"] && (string)r["DEAL_CONDITION"] == "退货");
            answer = inspector.DirectMethod(Arrival, "DelQuality", new object[] { new JArray(Judged(inspector, Arrival, "P_ID", (string)handled["P_ID"])).ToString() });
            // The exact refusal text for a revoke after the reject has been handled.
            Assert.Equal("存在质检不合格数据已进行处理，此数据无法撤销！", SiteClient.Messages(answer));
            // Both refused revokes must leave their instructions judged.
            Assert.Equal("1", Instruction((string)booked["P_ID"]));
            Assert.Equal("1", Instruction((string)handled["P_ID"]));
        }

        [Fact]
        public void Manufacture_WorkflowAdvancesOnlyWhenAllProcessesAreJudged_RevokeSendsItBack()
        {
            bllManufacture manufacture = new bllManufacture();
            bllManufactureProcess process = new bllManufactureProcess();
            // The order id is a new task number prefixed with "A". Its batch code, "BQ" plus the
            // id, must later reappear as the storage order's ITEM_ID.
            string id = "A" + manufacture.GetTaskNo();
            manufacture.AddNewTask(new MMS_ORDER { ORDER_ID = id, BATCH_CODE = "BQ" + id, PARENT_ID = "100000", MATERIAL_ID = "CP-001", MATERIAL_NAME = "换热器", MATERIAL_NUM = 5, BILL_ID = "BL2026001", STATUS = "G0" });
            while (process.GetManufactrueProcess(id).STATUS != "J7") process.RunManufactureProcess(id, 0, process.GetManufactrueProcess(id).STATUS);
            // Adds one pending manufacturing instruction (ORDER_TYPE 2) for each process of the
            // order.
            foreach (System.Data.DataRow p in DbHelper.Query("select P_ID from MMS_ORDER_PROCESS where ORDER_ID=@id", new { id }).Rows)
                manufacture.AddQmsInstruction(new QMS_INSTRUCTION { P_ID = Guid.NewGuid().ToString("N"), ITEM_ID = (string)p["P_ID"], ORDER_ID = id, MATERIAL_ID = "CP-001", MATERIAL_NAME = "换热器", MATERIAL_NUM = 5, TEST_NUM = 5, ORDER_TYPE = 2, SEQ_NO = 1, STATUS = 0 });
            JObject[] rows = inspector.DirectEvent(Manufacture, "sreUnQuality.Read")["data"].Where(r => (string)r["ORDER_ID"] == id).Cast<JObject>().ToArray();
            // The order has two processes, so exactly two pending rows belong to it.
            Assert.Equal(2, rows.Length);
            // The first process is judged with one reject. The order must stay at J7 because the
            // second process is still pending, and the reject shows in the undealt manufacturing
            // grid.
            rows[0]["UNQUALIFIED_NUM"] = 1;
            inspector.DirectMethod(Manufacture, "SaveUnQuality", new object[] { new JArray(rows[0]).ToString() });
            Assert.Equal("J7", process.GetManufactrueProcess(id).STATUS);
            Assert.Contains(inspector.DirectEvent("QMS/UnQualityDealRecord.aspx", "sreManufactureUnDeal.Read")["data"], r => (string)r["ORDER_ID"] == id && (int)r["UNQUALIFIED_NUM"] == 1);
            // Judging the last process advances the order to J8 and creates its storage order.
            inspector.DirectMethod(Manufacture, "SaveUnQuality", new object[] { new JArray(rows[1]).ToString() });
            Assert.Equal("J8", process.GetManufactrueProcess(id).STATUS);
            Assert.Equal("BQ" + id, DbHelper.Scalar("select ITEM_ID from WMS_STORAGE_ORDER where ORDER_ID=@id", new { id }));
            // Revoking either judgement sends the order back to J7, removes the storage order and
            // reopens the instruction.
            inspector.DirectMethod(Manufacture, "DelQuality", new object[] { new JArray(Judged(inspector, Manufacture, "INSTRUCTION_P_ID", (string)rows[1]["INSTRUCTION_P_ID"])).ToString() });
            Assert.Equal("J7", process.GetManufactrueProcess(id).STATUS);
            Assert.Equal(0L, DbHelper.Scalar("select count(*) from WMS_STORAGE_ORDER where ORDER_ID=@id", new { id }));
            Assert.Equal("0", Instruction((string)rows[1]["INSTRUCTION_P_ID"]));
        }

        [Fact]
        public void Manufacture_RequirementsReplaceTheProcessList_ClearDeletesThem()
        {
            // Seeded order and process ids, posted as the page's hidden fields.
            var hidden = new { hidOrderId = "P20260101001", hidProcessId = "P20260101001-1" };
            JToken offered = inspector.DirectEvent(Manufacture, "sreMaterialRequire.Read", hidden)["data"];
            // The only material offered for this process is the plate.
            Assert.Equal(new[] { "GB_6_Q235" }, offered.Select(r => (string)r["MATERIAL_ID"]));
            string rows = "[{\"MATERIAL_ID\":\"GB_6_Q235\",\"MATERIAL_NAME\":\"钢板\",\"MATERIAL_REQUIRE_NUM\":\"3\",\"REMARK\":\"补料\"}]";
            inspector.DirectMethod(Manufacture, "SaveMaterialRequire", new object[] { rows }, hidden);
            // Saving the same rows twice must still total 3, not 6, because each save replaces the
            // process's earlier list.
            inspector.DirectMethod(Manufacture, "SaveMaterialRequire", new object[] { rows }, hidden);
            // The sum is compared as a decimal 3.
            Assert.Equal(3m, DbHelper.Scalar("select sum(MATERIAL_REQUIRE_NUM) from QMS_MATERIAL_REQUIRE where ORDER_ID=@hidOrderId and PROCESS_ID=@hidProcessId", hidden));
            // Takes no arguments and reads the order and process from the hidden fields.
            Assert.Equal("清除成功！", SiteClient.Messages(inspector.DirectMethod(Manufacture, "ClearMaterialRequire", new object[0], hidden)));
        }

        [Fact]
        public void Analysis_ItemsAreAttachedAndListedInTheRowExpander()
        {
            // The leading "I" and eight hex characters keep the code unique per run.
            string code = "I" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.Equal("保存成功！", SiteClient.Messages(inspector.DirectEvent("QMS/AnalysisItemAdd.aspx", "btnSave.Click", new { tfdItemId = code, tfdItemName = "硬度", cbxItemType = "1", tfdItemUnit = "HB" })));
            // The item's generated P_ID comes from the item list store.
            string item = (string)inspector.DirectEvent("QMS/AnalysisItem.aspx", "srcItem.Read")["data"].Single(r => (string)r["ITEM_ID"] == code)["P_ID"];
            // Takes no arguments and reads the analysis fields from the posted form.
            Assert.Equal("保存成功！", SiteClient.Messages(inspector.DirectMethod("QMS/AnalysisEdit.aspx", "SaveAnalysisAndItem", new object[0], new { tfdAnalysisId = code, tfdAnalysisName = "硬度检验", cbxAnalysisType = "2" })));
            string analysis = (string)DbHelper.Scalar("select P_ID from QMS_ANALYSIS where ANALYSIS_ID=@code", new { code });
            string selection = "[{\"P_ID\":\"" + item + "\"}]";
            inspector.DirectMethod("QMS/AnalysisEdit.aspx", "AddRelationBetweenAnalysisAndItem", new object[] { selection }, new { hidAnalysisPID = analysis });
            // Attaching the same item a second time must not add a second link; the count below
            // stays at 1.
            inspector.DirectMethod("QMS/AnalysisEdit.aspx", "AddRelationBetweenAnalysisAndItem", new object[] { selection }, new { hidAnalysisPID = analysis });
            // GetGrid returns the row-expander markup under "result", and it must contain the
            // item's code.
            Assert.Contains(code, (string)inspector.DirectMethod("QMS/Analysis.aspx", "GetGrid", new object[] { new { id = analysis } })["result"]);
            Assert.Equal(1L, DbHelper.Scalar("select count(*) from QMS_ANALYSIS_ITEM where ANALYSIS_P_ID=@analysis", new { analysis }));
            // Deleting the item also removes its link to the analysis.
            inspector.DirectMethod("QMS/AnalysisItem.aspx", "DeleteAnalysisItem", new object[] { selection });
            Assert.Equal(0L, DbHelper.Scalar("select count(*) from QMS_ANALYSIS_ITEM where ANALYSIS_P_ID=@analysis", new { analysis }));
        }

        [Fact]
        public void Station_CategoriesAndProcessesAreAssignedAndRemoved()
        {
            // A fresh station, so both link tables start empty for it.
            string station = Guid.NewGuid().ToString("N");
            DbHelper.Execute("insert into WELVALIA_POSITION (P_ID, POSITION_NAME) values (@station, '试验站')", new { station });
            // The station tree's selection is posted as JSON carrying both id and P_ID, along with
            // the hidden field.
            var selected = new { tpnlPosition_selected = "{\"id\":\"" + station + "\",\"P_ID\":\"" + station + "\"}", hdnChosePostion = station };
            string edit = "QMS/AllotMaterialEdit.aspx?ChosePostion=" + station;
            Assert.Equal("<font color='green'>保存成功！</font>", SiteClient.Messages(inspector.DirectMethod(edit, "SavePostionMaterialSort", new object[] { "[{\"MATERIAL_SORT\":\"100102\"}]" }, new { hidChosePostion = station })));
            // A category already assigned must no longer be offered on the edit page.
            Assert.DoesNotContain(inspector.DirectEvent(edit, "Store.Read", new { hidChosePostion = station })["data"], r => (string)r["MATERIAL_SORT"] == "100102");
            inspector.DirectMethod("QMS/AllotProcessEdit.aspx", "SavePostionProcess", new object[] { "[{\"PROCESS_ID\":\"P02\"}]" }, new { hidChosePostion = station });
            JToken sorts = inspector.DirectEvent("QMS/AllotMaterial.aspx", "sreMaterial.Read", selected)["data"];
            Assert.Equal("法兰", (string)sorts.Single()["MATERIAL_SORT_DSCR"]);
            Assert.Equal("P02", (string)inspector.DirectEvent("QMS/AllotMaterial.aspx", "sreProcess.Read", selected)["data"].Single()["PROCESS_ID"]);
            // Removes the category by posting the listed row back.
            inspector.DirectMethod("QMS/AllotMaterial.aspx", "DeleteMaterialClick", new object[] { new JArray(sorts.Single()).ToString() }, selected);
            Assert.Equal("<font color='green'>删除成功！</font>", SiteClient.Messages(inspector.DirectMethod("QMS/AllotMaterial.aspx", "DeleteProcessClick", new object[] { "[{\"PROCESS_ID\":\"P02\"}]" }, selected)));
            // Both the category and the process links of the station must be gone.
            Assert.Equal(0L, DbHelper.Scalar("select (select count(*) from WELVALIA_POSITION_MATERIAL_SORT where POSITION_ID=@station) + (select count(*) from WELVALIA_POSITION_PROCESS where POSITION_ID=@station)", new { station }));
        }

        [Fact]
        public void Rules_AnalysesAttachToAProcessOnce_LimitTextIsComposedAndSaved()
        {
            // A ten-character process id, plus an analysis seeded with no items.
            string process = Guid.NewGuid().ToString("N").Substring(0, 10), empty = Guid.NewGuid().ToString("N");
            DbHelper.Execute("insert into QMS_ANALYSIS (P_ID, ANALYSIS_ID, ANALYSIS_NAME) values (@empty, 'EMPTY', '无分析项')", new { empty });
            string add = "QMS/RuleManageAdd.aspx?ProcessId=" + process + "&ProcessName=P";
            // Attaches analysis QA01 to the new process.
            Assert.Equal("添加成功！", SiteClient.Messages(inspector.DirectMethod(add, "AddRuleWithAnalysis", new object[] { "[{\"P_ID\":\"QA01\"}]" }, new { hdnProcessId = process, hdnProcessName = "P" })));
            // Sending QA01 again together with the item-less analysis must answer with a message
            // starting with the already-configured notice.
            Assert.StartsWith("已配置对应分析项的分析保存成功", SiteClient.Messages(inspector.DirectMethod(add, "AddRuleWithAnalysis", new object[] { "[{\"P_ID\":\"QA01\"},{\"P_ID\":\"" + empty + "\"}]" }, new { hdnProcessId = process, hdnProcessName = "P" })));
            // Rule ITEM_ID combines the analysis id and the item id, joined by an underscore.
            string rule = (string)DbHelper.Scalar("select P_ID from QMS_RULE where PROCESS_ID=@process and ITEM_ID='QA01_QI01'", new { process });
            Assert.Equal(2L, DbHelper.Scalar("select count(*) from QMS_RULE where PROCESS_ID=@process", new { process }));
            // Composes the limit text from the two operators and values. The answer escapes "<" as
            // &lt;, so ">" "1" "<" "5" becomes ">1且&lt;5".
            JObject composed = inspector.DirectEvent("QMS/RuleManage.aspx", "Button1.Click", new { cbxLowLimit = ">", nfdLowLimit = "1", cbxUpperLimit = "<", nfdUpperLimit = "5" });
            Assert.Contains(">1且&lt;5", composed["updates"]["txtRule"].ToString());
            Assert.Equal("<font color='green'>保存成功！</font>", SiteClient.Messages(inspector.DirectEvent("QMS/RuleManage.aspx", "btnSave.Click", new { textRulePId = rule, txtRule = ">1且<5", txtRuleRemark = "厚度" })));
            // With level 4 and the rule id, the answer redraws the detail panel, which must show
            // the saved remark and rule.
            JObject detail = inspector.DirectMethod("QMS/RuleManage.aspx", "RowSelectByRulePId", new object[0], new { hdnPLevel = "4", hdnRulePId = rule });
            string shown = detail["updates"]["pnlMenuDetail"].ToString();
            Assert.Contains("value=\"厚度\"", shown);
            Assert.Contains(">1且&lt;5", shown);
            // Takes the analysis id and the process id and removes every rule of the process for
            // that analysis.
            Assert.Equal("<font color='green'>删除成功！</font>", SiteClient.Messages(inspector.DirectMethod("QMS/RuleManage.aspx", "DelRuleByAnalysis", new object[] { "QA01", process })));
            Assert.Equal(0L, DbHelper.Scalar("select count(*) from QMS_RULE where PROCESS_ID=@process", new { process }));
        }

        [Fact]
        public void PagesWithoutServerBehaviourOpenAndAnswer()
        {
            // These pages must render and answer a direct event even though they change no data.
            Assert.Contains("不合格记录", inspector.Get("QMS/UnqualifiedRecord.aspx").Content.ReadAsStringAsync().Result);
            Assert.True((bool)inspector.DirectEvent("QMS/UnqualifiedRecord.aspx", "btnCompleteAllTest.Click")["success"]);
            Assert.Contains("ElementGrid", inspector.Get("QMS/UnqualifiedRecordDetail.aspx").Content.ReadAsStringAsync().Result);
        }
    }
}
