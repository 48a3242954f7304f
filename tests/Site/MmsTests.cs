using System;
using System.Collections.Generic;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Bussiness.MMS;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PeltaroWf.Engine.Service;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>Manufacturing: scheduling, acceptance, material reservation, process registration.</summary>
    public class MmsTests
    {
        private readonly bllManufacture manufacture = new bllManufacture();
        private readonly bllManufactureProcess process = new bllManufactureProcess();
        private readonly SiteClient admin = SiteClient.SignedIn("admin", "admin123");

        /// <summary>A new task of the seeded bill line (two designed processes), moved on to the given status.</summary>
        private string Task(string status, string bill = "BL2026001")
        {
            string id = "P" + manufacture.GetTaskNo();
            Assert.Equal(1, manufacture.AddNewTask(new MMS_ORDER { ORDER_ID = id, PARENT_ID = "100000", MATERIAL_ID = "CP-001", MATERIAL_NAME = "换热器", MATERIAL_NUM = 7, BILL_ID = bill, STATUS = "G0" }));
            while (Status(id) != status) Assert.Equal("", process.RunManufactureProcess(id, 0, Status(id)).Message);
            return id;
        }

        private static string Status(string id)
        {
            return (string)DbHelper.Scalar("select STATUS from MMS_ORDER where ORDER_ID=@id", new { id });
        }

        [Fact]
        public void Schedule_SavesDatesAndIssuesTheInstruction()
        {
            string id = Task("J2");
            string page = "MMS/TaskSchedule.aspx?ORDERIDS=" + id + "|";
            Assert.Contains(id, admin.Get(page).Content.ReadAsStringAsync().Result);
            Assert.True((bool)admin.DirectMethod(page, "SaveTaskDate", new object[] { id, "2026-03-02", "2026-03-06", "", "0" })["result"]);
            Assert.Equal(new DateTime(2026, 3, 6), DbHelper.Scalar("select PLAN_END_DATE from MMS_ORDER where ORDER_ID=@id", new { id }));
            Assert.True((bool)admin.DirectMethod("MMS/TaskGantt.aspx", "SendInstruction", new object[] { id })["result"]);
            Assert.Equal("J3", Status(id));
            admin.DirectMethod("MMS/TaskSplit.aspx", "UnAcceptTask", new object[] { id + "|" });
            Assert.Equal("J2", Status(id));
        }

        [Fact]
        public void AddedTaskIsScheduled_OnlyAddedTasksDelete()
        {
            JObject answer = admin.Post("MMS/TaskSplit.aspx", new Dictionary<string, string> { { "__DirectMethod", "btnAddTask_Click" }, { "__DirectArgs", "[]" },
                { "wucMaterial$cbxMaterialId", "BCP-001" }, { "wucMaterial$lblMaterialName", "筒体" }, { "tfdNum", "4" }, { "cbxSection", "S01" }, { "tfdRemark", "插单" } });
            Assert.Equal("保存成功", SiteClient.Messages(answer));
            MMS_ORDER task = manufacture.GetTaskById((string)DbHelper.Scalar("select max(ORDER_ID) from MMS_ORDER where ORDER_ID like 'T%'"));
            Assert.Equal(new object[] { "BCP-001", 4.0, "J2", "admin", 1m }, new object[] { task.MATERIAL_ID, task.MATERIAL_NUM, task.STATUS, task.CREATE_USER, task.SECTION_DURATION });
            Assert.Equal("该任务无法删除", SiteClient.Messages(admin.DirectMethod("MMS/TaskSplit.aspx", "btnDeleteTask_Click", new object[] { "P20260101002|" })));
            admin.DirectMethod("MMS/TaskSplit.aspx", "btnDeleteTask_Click", new object[] { task.ORDER_ID + "|" });
            Assert.Null(manufacture.GetTaskById(task.ORDER_ID));
        }

        [Fact]
        public void Split_KeepsTheTotalQuantity_MergeJoinsTheParts()
        {
            string id = Task("J2");
            admin.DirectMethod("MMS/TaskSplit.aspx", "btnSplitTask_Click", new object[] { id }, new { nfdSplitNum = "3" });
            Assert.Null(manufacture.GetTaskById(id));
            System.Data.DataTable parts = DbHelper.Query("select ORDER_ID, MATERIAL_NUM from MMS_ORDER where ORDER_ID>@id and ORDER_ID like 'P%' and STATUS='J2' order by ORDER_ID", new { id });
            Assert.Equal(new[] { 3.0, 3.0, 1.0 }, parts.Rows.Cast<System.Data.DataRow>().Select(r => (double)r["MATERIAL_NUM"]));
            string ids = string.Join("", parts.Rows.Cast<System.Data.DataRow>().Select(r => r["ORDER_ID"] + "|"));
            admin.DirectMethod("MMS/TaskSplit.aspx", "btnMergeTask_Click", new object[] { ids }, new { tpnlTask_selected = "{\"id\":\"x\",\"MATERIAL_ID\":\"CP-001\"}" });
            Assert.Equal(7.0, DbHelper.Scalar("select sum(MATERIAL_NUM) from MMS_ORDER where ORDER_ID>@id and ORDER_ID like 'P%' and STATUS='J2'", new { id }));
            Assert.Equal(2L, DbHelper.Scalar("select count(*) from MMS_ORDER_PROCESS where ORDER_ID=(select max(ORDER_ID) from MMS_ORDER where ORDER_ID like 'P%')"));
        }

        [Fact]
        public void Accept_AdvancesFromJ3AndStampsStart_UnAcceptReturnsIt()
        {
            string id = Task("J3");
            admin.DirectMethod("MMS/ManufactureOrder.aspx", "AcceptTask", new object[] { id + "|" });
            Assert.Equal("J4", Status(id));
            Assert.NotNull(manufacture.GetTaskById(id).ACTUAL_START_DATE);
            Assert.Contains(id, (string)admin.DirectMethod("MMS/ManufactureOrder.aspx", "RefreshAcceptTree", new object[0])["result"]);
            admin.DirectMethod("MMS/ManufactureOrder.aspx", "UnAcceptTask", new object[] { id + "|" });
            Assert.Equal("J3", Status(id));
        }

        [Fact]
        public void Reserve_AdvancesFromJ4_CancelGivesStockBackAndReturnsIt()
        {
            string id = Task("J4"), material = "MA" + id;
            DbHelper.Execute("insert into WMS_INVENTORY (P_ID, MATERIAL_ID, AMOUNT, DISTRIBUTE_NUM) values (@material, @material, 10, 5), (concat(@material, 'B'), @material, 10, 4)", new { material });
            DbHelper.Execute("insert into MMS_ORDER_APPOINT (P_ID, ORDER_ID, MATERIAL_ID, APPOINT_NUM) values ('A1', @id, @material, 3)", new { id, material });
            admin.DirectMethod("MMS/MaterialAppoint.aspx", "AcceptTask", new object[] { id + "|" });
            Assert.Equal("J5", Status(id));
            JObject answer = admin.DirectMethod("MMS/MaterialAppoint.aspx", "UnAcceptTask", new object[] { id + "|" });
            Assert.Equal("撤销成功！", SiteClient.Messages(answer));
            Assert.Equal("J4", Status(id));
            Assert.Equal(new object[] { 2.0, 4.0 }, DbHelper.Query("select DISTRIBUTE_NUM from WMS_INVENTORY where MATERIAL_ID=@material order by P_ID", new { material }).Rows.Cast<System.Data.DataRow>().Select(r => r[0]));
            Assert.Empty(manufacture.GetAppointDataById(id));
            DbHelper.Execute("delete from WMS_INVENTORY where MATERIAL_ID=@material", new { material });
        }

        [Fact]
        public void ReserveDetail_SavesAndCancelsTheReservationOfStock_SubmitCreatesTheOutboundOrder()
        {
            string id = Task("J4"), page = "MMS/MaterialAppointDetail.aspx?MODE=1&ID=" + id + "%7C";
            const string reserved = "select sum(DISTRIBUTE_NUM) from WMS_INVENTORY where MATERIAL_ID='GB_6_Q235'";
            DbHelper.Execute("insert into WMS_INVENTORY (P_ID, MATERIAL_ID, AMOUNT, DISTRIBUTE_NUM) values (@id, 'GB_6_Q235', 1000, 0)", new { id });
            try
            {
                JObject row = (JObject)admin.DirectEvent(page, "sreOrder.Read", new { })["data"].Single();
                Assert.Equal(new[] { 14.0, 14.0, 0.0 }, new[] { (double)row["MATERIAL_NUM"], (double)row["APPOINT_NUM"], (double)row["LACK_NUM"] });
                string rows = "[" + row.ToString(Formatting.None) + "]";
                double before = Convert.ToDouble(DbHelper.Scalar(reserved));
                admin.DirectMethod(page, "AppointMaterial", new object[] { rows });
                Assert.Equal(before + 14, Convert.ToDouble(DbHelper.Scalar(reserved)));
                Assert.Equal("已暂存", (string)admin.DirectEvent(page, "sreOrder.Read", new { })["data"][0]["APPOINT_FLAG"]);
                admin.DirectMethod(page, "AppointMaterialCancel", new object[] { rows });
                Assert.Equal(before, Convert.ToDouble(DbHelper.Scalar(reserved)));
                Assert.Contains("撤销预约失败", SiteClient.Messages(admin.DirectMethod(page, "AppointMaterialCancel", new object[] { rows })));

                Assert.Contains("尚未保存预约", SiteClient.Messages(admin.DirectMethod(page, "SubmitAppoint", new object[] { rows })));
                Assert.Equal("J4", Status(id));
                admin.DirectMethod(page, "AppointMaterial", new object[] { rows });
                admin.DirectMethod(page, "SubmitAppoint", new object[] { rows });
                Assert.Equal("J5", Status(id));
                Assert.Equal(14.0, DbHelper.Scalar("select OUTBOUND_NUM from WMS_OUTBOUND_ORDER where ORDER_ID=@id and ORDER_TYPE=0", new { id }));
            }
            finally
            {
                DbHelper.Execute("delete from WMS_INVENTORY where P_ID=@id", new { id });
            }
            // A task whose bill needs no material goes on at once; submitted again from the same page, it is refused with the workflow's reason.
            string bare = "MMS/MaterialAppointDetail.aspx?MODE=1&ID=" + Task("J4", "NONE") + "%7C";
            Assert.Contains("提交成功", SiteClient.Messages(admin.DirectMethod(bare, "SubmitAppoint", new object[] { "[]" })));
            Assert.Contains("不在步骤", SiteClient.Messages(admin.DirectMethod(bare, "SubmitAppoint", new object[] { "[]" })));
        }

        [Fact]
        public void Register_FinishingEveryProcessLetsTheTaskComplete()
        {
            string id = Task("J6");
            Assert.Contains("工序还没有完成", SiteClient.Messages(admin.DirectMethod("MMS/ProcessRegister.aspx", "TaskComplete", new object[] { id + "|" })));
            JObject read = admin.DirectEvent("MMS/ProcessRegister.aspx", "sreProcess.Read", new { hdnOrderId = id, hdnBillId = "BL2026001" });
            string[] processes = read["data"].Select(r => (string)r["P_ID"]).ToArray();
            Assert.Equal(2, processes.Length);
            foreach (string p in processes)
            {
                string page = "MMS/ProcessRegisterDetail.aspx?ID=" + p;
                Assert.True((bool)admin.DirectMethod(page, "RegsiterProcess", new object[0], new { hdnId = p, cbxStatus = "1", tfdTime = "3", tarContent = "完工" })["result"]);
                Assert.False((bool)admin.DirectMethod(page, "RegsiterProcess", new object[0], new { hdnId = p, cbxStatus = "0", tarContent = "再登记" })["result"]);
            }
            Assert.Equal(2L, DbHelper.Scalar("select count(*) from QMS_INSTRUCTION where ORDER_ID=@id and STATUS=0", new { id }));
            admin.DirectMethod("MMS/ProcessRegister.aspx", "TaskComplete", new object[] { id + "|" });
            Assert.Equal("J7", Status(id));
            Assert.Equal(6m, DbHelper.Scalar("select TASK_HOUR from MMS_ORDER where ORDER_ID=@id", new { id }));
        }

        [Fact]
        public void Purchase_ShowsTheDemandsOfTheBatches()
        {
            string batch = "B" + Guid.NewGuid().ToString("N").Substring(0, 10);
            DbHelper.Execute("insert into PMS_DEMAND (DEMAND_ID, BATCH_CODE, MATERIAL_ID, MATERIAL_NAME, DEMAND_NUM) values (@batch, @batch, 'GB_6_Q235', '钢板', 4)", new { batch });
            JObject read = admin.DirectEvent("MMS/TaskPurchase.aspx?ORDERS=" + batch + ",X", "sreOrder.Read");
            Assert.Equal("钢板", (string)read["data"].Single()["MATERIAL_NAME"]);
        }

        [Fact]
        public void DesignedOrderIsSentBackToDesign_OverviewsListIt()
        {
            string order = "SO" + Guid.NewGuid().ToString("N").Substring(0, 12);
            DbHelper.Execute("insert into MKM_ORDER (ORDER_ID, BATCH_CODE, PROJECT_NAME, STATUS, CREATE_DATE, START_FLAG) values (@order, @order, '换热器项目', '1', now(), 2)", new { order });
            WorkflowService engine = new WorkflowService();
            engine.StartProcess(Guid.Parse(bllMainProcess.ProcessId), order, "订单", "0", "系统管理员", null);
            engine.StartProcess(Guid.Parse(bllOrderDesignProcess.OrderDesignProcessId), order, "设计", "0", "系统管理员", null);
            Assert.Equal("", new bllMainProcess().RunMainProcess(order, 0, "G").Message);
            Func<string, string[]> orders = store => admin.DirectEvent("MMS/TechnologyDesign.aspx", store + ".Read")["data"].Select(r => (string)r["ORDER_ID"]).ToArray();
            Assert.Contains(order, orders("sreDesignedOrder"));
            admin.DirectMethod("MMS/TechnologyDesign.aspx", "UnDesign", new object[] { order });
            Assert.Contains(order, orders("sreUnDesignedOrder"));
            Assert.DoesNotContain(order, orders("sreDesignedOrder"));

            var range = new { dfdStart = DateTime.Today.ToString("yyyy-MM-dd"), dfdEnd = DateTime.Today.ToString("yyyy-MM-dd") };
            Assert.Contains(order, admin.DirectEvent("MMS/OrderList.aspx", "sreRecentOrder.Read", range)["data"].Select(r => (string)r["ORDER_ID"]));
            string id = engine.GetProcessInstance(Guid.Parse(bllOrderDesignProcess.OrderDesignProcessId), order).ID.ToString();
            Assert.Contains("value=\"" + order + "\"", admin.Get("MMS/TechnologyDesignFile.aspx?ORDERID=" + order).Content.ReadAsStringAsync().Result);
            Assert.StartsWith("ViewProcess('" + id + "');", (string)admin.DirectEvent("MMS/ViewProcess.aspx", "gpnlRecentOrder.Design", range, new { commandName = "Design", orderId = order })["script"]);
        }

        [Fact]
        public void Design_CopiesTheStandardBom_ChosenLineAndItsSectionAreSubmitted()
        {
            string g = Guid.NewGuid().ToString("N").Substring(0, 10), order = "SO" + g, line = "L" + g, page = "MMS/TechnologyDesignDetail.aspx?OrderId=" + order;
            DbHelper.Execute("insert into MKM_ORDER (ORDER_ID, BATCH_CODE, STATUS, CREATE_DATE) values (@order, @order, '1', now())", new { order });
            DbHelper.Execute("insert into MKM_ORDER_DETAIL (P_ID, ORDER_ID, MATERIAL_ID, MATERIAL_NAME, MATERIAL_NUM, CREATE_DATE) values (@line, @order, 'CP-001', '换热器', 2, now())", new { line, order });
            string html = admin.Get(page).Content.ReadAsStringAsync().Result;
            Assert.Contains(line, html);
            Assert.All(new[] { "Copy", "TextureItems", "SpecItems", "SaveNode", "SaveNodeSection" }, m => Assert.Contains("App.direct." + m + "(", html));
            var design = new { hdOrderId = line, RootMaterialID = "CP-001", ParentMaterialID = "BCP-001", CurrentMaterialID = "GB_6_Q235" };
            Assert.Contains("BCP-001", (string)admin.DirectMethod(page, "RefreshMenu", new object[] { line, "CP-001" }, design)["result"]);
            Assert.Contains("GB_6_Q235", admin.DirectEvent(page, "TreeStoreBill.Read", new { RootMaterialID = "CP-001", node = "BCP-001叒x" })["data"].ToString());
            Assert.Equal(3L, DbHelper.Scalar("select count(*) from MMS_ORDER_BILL where ORDER_ID=@line", new { line }));

            admin.DirectMethod(page, "RefreshBill", new object[0], design);
            Assert.Equal(new[] { "CP-001", "GB_6_Q235" }, admin.DirectEvent(page, "gpnlSelectStore.Read", design)["data"].Select(r => (string)r["MATERIAL_ID"]).OrderBy(m => m));
            string pid = (string)DbHelper.Scalar("select P_ID from MMS_ORDER_BILL where ORDER_ID=@line and MATERIAL_ID='GB_6_Q235' and NEW_FLAG=1", new { line });
            admin.DirectMethod(page, "NewCopy", new object[] { "[{\"P_ID\":\"" + pid + "\",\"SEQ_NO\":\"1\"}]" }, design);
            admin.DirectEvent(page, "btnFindSave.Click", new { hdOrderId = line, RootMaterialID = "CP-001", CurrentMaterialID = "GB_6_Q235", CurrentMaterialID_PID = pid, wucMaterialBill = "LS-M16" });
            Assert.Equal(new[] { "CP-001", "GB_6_Q235", "GB_6_Q235", "LS-M16" }, admin.DirectEvent(page, "gpnlSelectStore.Read", design)["data"].Select(r => (string)r["MATERIAL_ID"]).OrderBy(m => m));
            Assert.Equal(pid, DbHelper.Scalar("select PARENT_ID from MMS_ORDER_BILL where ORDER_ID=@line and MATERIAL_ID='LS-M16'", new { line }));
            admin.DirectEvent(page, "btnAddSection.Click", new { hdOrderId = line, RootMaterialID = "CP-001", CurrentMaterialID = "GB_6_Q235", CurrentMaterialID_PID = pid, SectionSelect = "S01" });
            Assert.Equal(1L, DbHelper.Scalar("select count(*) from MMS_ORDER_PROCESS where BILL_P_ID=@pid", new { pid }));

            Assert.Contains("提交成功", SiteClient.Messages(admin.DirectMethod(page, "SubmitDesign1", new object[] { "" }, design)));
            Assert.Equal(1m, DbHelper.Scalar("select ACTIVE_FLAG from MMS_ORDER_BILL where P_ID=@pid", new { pid }));
            Assert.Equal(4L, DbHelper.Scalar("select count(*) from MMS_ORDER_BILL where ORDER_ID=@line and ACTIVE_FLAG=1", new { line }));
            Assert.NotEmpty(admin.DirectEvent(page, "gpnlProcessStore.Read", design)["data"]);
        }

        [Fact]
        public void BillConfirm_PurchaseIsDemandLessFreeStock_SubmitConfirms_RevokeReturnsIt()
        {
            string g = Guid.NewGuid().ToString("N").Substring(0, 10), order = "SO" + g, line = "L" + g, root = "R" + g, part = "MX" + g;
            DbHelper.Execute("insert into MKM_ORDER (ORDER_ID, BATCH_CODE, STATUS, CREATE_DATE) values (@order, @order, '1', now())", new { order });
            DbHelper.Execute("insert into MKM_ORDER_DETAIL (P_ID, ORDER_ID, MATERIAL_ID, MATERIAL_NAME, MATERIAL_NUM) values (@line, @order, 'CP-001', '换热器', 2)", new { line, order });
            DbHelper.Execute("insert into MMS_ORDER_BILL (P_ID, ORDER_ID, MATERIAL_ID, MATERIAL_NUM, ACTIVE_FLAG, INSTOCK_FLAG, SEQ_NO) values (@root, @line, 'CP-001', 1, 1, 0, 1)", new { root, line });
            DbHelper.Execute("insert into MMS_ORDER_BILL (P_ID, ORDER_ID, PARENT_ID, PARENT_MATERIAL_ID, MATERIAL_ID, MATERIAL_NAME, MATERIAL_NUM, ACTIVE_FLAG, INSTOCK_FLAG, SEQ_NO) values (@part, @line, @root, 'CP-001', @part, '钢板', 3, 1, 1, 2)", new { part, line, root });
            DbHelper.Execute("insert into WMS_INVENTORY (P_ID, MATERIAL_ID, AMOUNT, DISTRIBUTE_NUM) values (@part, @part, 5, 1)", new { part });
            Assert.Equal("", manufacture.StartBillConfirmProcess(order, line, "CP-001", order, "换热器", null).Message);
            Func<string, JToken> row = store => admin.DirectEvent("MMS/BillConfirm.aspx", store + ".Read")["data"].FirstOrDefault(r => (string)r["ORDER_ID"] == order);

            JToken pending = row("sreUnHandledOrder");
            string detail = "MMS/BillConfirmDetail.aspx?ProcessInstanceID=" + pending["PROCESSINSTANCEID"] + "&ActivityGUID=" + pending["ACTIVITY_GUID"];
            JToken need = admin.DirectEvent(detail, "sreOrder.Read", new { hdOrderId = line })["data"].Single();
            Assert.Equal(new object[] { 6.0, "0", 2.0 }, new object[] { (double)need["MATERIAL_NUM"], (string)need["INVENTORY_STATUS"], (double)need["PURCHASE_NUM"] });
            string values = JsonConvert.SerializeObject(new[] { new { P_ID = part, ORDER_ID = line, MATERIAL_ID = part, INVENTORY_STATUS = "0", FIGURE_NUMBER = "T-1", PURCHASE_NUM = "3", REMARK = "" } });
            Assert.Contains("提交成功", SiteClient.Messages(admin.DirectMethod(detail, "SubmitBill", new object[] { values }, new { hdOrderId = line })));
            Assert.Equal(3.0, DbHelper.Scalar("select PURCHASE_NUM from MMS_ORDER_BILL where P_ID=@part", new { part }));
            Assert.Null(row("sreUnHandledOrder"));
            JToken done = row("sreHandledOrder");
            Assert.Contains("<td>" + part + "</td>", admin.Get("MMS/BillConfirmView.aspx?IsRedirect=1&ProcessInstanceID=" + done["PROCESSINSTANCEID"]).Content.ReadAsStringAsync().Result);
            Assert.Contains("<td>6</td>", admin.Get("MMS/ViewBill.aspx?OrderID=" + line + "&MaterialID=CP-001").Content.ReadAsStringAsync().Result);

            admin.DirectEvent("MMS/BillConfirm.aspx", "gpnlHandledOrder.Cancel", null, new { Values = JsonConvert.SerializeObject(new[] { new { DESIGN_BATCH_ID = (string)done["DESIGN_BATCH_ID"] } }) });
            Assert.NotNull(row("sreUnHandledOrder"));
            DbHelper.Execute("delete from WMS_INVENTORY where P_ID=@part", new { part });
        }

        [Fact]
        public void BillConfirmSentBackReturnsToDesign()
        {
            string line = "L" + Guid.NewGuid().ToString("N").Substring(0, 10);
            Assert.Equal("", manufacture.StartBillConfirmProcess("SO-none", line, "CP-001", "B1", "换热器", null).Message);
            bllBillConfirmProcess confirm = new bllBillConfirmProcess();
            Assert.Equal("", confirm.RunBillConfirmProcess(line, 0, "F1", null).Message);
            Assert.Equal("工艺设计提交", (string)confirm.GetAllBillConfimStatusByRecordGuid(line).Rows[0]["ACTIVITY_NAME"]);
        }
    }
}
