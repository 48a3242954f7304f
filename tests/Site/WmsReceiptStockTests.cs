/*
 * Drives the warehouse pages as a storekeeper, seeding orders straight into the database and
 * checking stock by summing WMS_INVENTORY. Each test reads its pending row back from the page's
 * own store, so the posted JSON has the page's shape, then saves it, checks stock and the lists,
 * and undoes the step to show stock returns to where it was. Production receipt and outbound also
 * step a manufacturing task through its status chain with bllManufactureProcess, because the
 * warehouse steps move that task on. Stock is always compared with a value read before the change,
 * because other tests use the same materials and warehouses.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ALSAREL.Component.Data;
using ALSAREL.Core.Bussiness.MMS;
using ALSAREL.Core.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>Warehouse: goods receipt of purchase and production orders, outbound, inventory statistics and analysis, stock-take corrections.</summary>
    public class WmsReceiptStockTests
    {
        private static double Stock(string materialId, string warehouseId)
        {
            // Sums every inventory row of the material in the warehouse, and gives 0 when there is
            // none.
            return Convert.ToDouble(DbHelper.Scalar("select ifnull(sum(AMOUNT),0) from WMS_INVENTORY where MATERIAL_ID=@materialId and WAREHOUSE_ID=@warehouseId", new { materialId, warehouseId }));
        }

        [Fact]
        public void PurchaseReceipt_MovesTheOrderToDoneAddsStockAndUndoMovesItBack()
        {
            const string page = "WMS/Storage.aspx";
            SiteClient keeper = SiteClient.SignedIn("ZHANGSAN", "123456");
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            var dates = new { dfStart = today, dfEnd = today };
            string id = Guid.NewGuid().ToString();
            // A pending row (STATUS 0) with 20 ordered and 20 to store, under a fresh P_ID.
            DbHelper.Execute("insert into WMS_STORAGE_ORDER (P_ID, ORDER_ID, ITEM_ID, ORDER_TYPE, MATERIAL_ID, MATERIAL_NAME, ORDER_NUM, STORAGE_NUM, SEQ_NO, CREATE_DATE, STATUS) values (@id, 'PO-LS', 'POI-LS', 1, 'LS-M16', '螺栓', 20, 20, 1, now(), 0)", new { id });
            JToken order = ((JArray)keeper.DirectEvent(page, "sreNeedStorageList.Read")["data"]).Single(r => (string)r["P_ID"] == id);
            order["STORAGE_NUM"] = 12;
            // Edit takes the id, the field, the old value, the new value and the edited record, as
            // a grid edit posts them; the row then stores 12.
            keeper.DirectMethod(page, "Edit", new object[] { id, "STORAGE_NUM", "20", "12", order.ToString() });
            double before = Stock("LS-M16", "1");
            string rows = new JArray(order).ToString();
            Assert.Contains("入库成功", SiteClient.Messages(keeper.DirectMethod(page, "SaveStorageInfo", null, new { hidJson = rows, dfStart = today, dfEnd = today })));
            Assert.DoesNotContain(id, keeper.DirectEvent(page, "sreNeedStorageList.Read")["data"].ToString());
            Assert.Contains(id, keeper.DirectEvent(page, "sreCompleteStorageList.Read", dates)["data"].ToString());
            // Stock grows by the edited 12, not by the 20 ordered.
            Assert.Equal(before + 12, Stock("LS-M16", "1"));
            // Posting the same rows again fails, and stock does not grow a second time.
            Assert.Contains("入库失败", SiteClient.Messages(keeper.DirectMethod(page, "SaveStorageInfo", null, new { hidJson = rows, dfStart = today, dfEnd = today })));

            // Undoing needs only the row's P_ID.
            Assert.Contains("撤销入库成功", SiteClient.Messages(keeper.DirectMethod(page, "CancelStorageInfo", null, new { hidJson = new JArray(new JObject { ["P_ID"] = id }).ToString(), dfStart = today, dfEnd = today })));
            Assert.Contains(id, keeper.DirectEvent(page, "sreNeedStorageList.Read")["data"].ToString());
            Assert.Equal(before, Stock("LS-M16", "1"));
        }

        [Fact]
        public void ProductionReceipt_AddsStockAndRunsTheTaskOnUndoSendsItBack()
        {
            const string page = "WMS/ProductStorage.aspx";
            bllManufacture manufacture = new bllManufacture();
            bllManufactureProcess process = new bllManufactureProcess();
            // The task number comes from GetTaskNo with an A prefix; the storage row gets its own
            // id.
            string task = "A" + manufacture.GetTaskNo(), id = Guid.NewGuid().ToString();
            manufacture.AddNewTask(new MMS_ORDER { ORDER_ID = task, PARENT_ID = "100000", MATERIAL_ID = "CP-001", MATERIAL_NAME = "换热器", MATERIAL_NUM = 5, BILL_ID = "BL2026001", STATUS = "G0" });
            while (process.GetManufactrueProcess(task).STATUS != "J7") process.RunManufactureProcess(task, 0, process.GetManufactrueProcess(task).STATUS);
            // The loop above runs one step at a time from the status read back until J7; this step
            // then runs J7 with TaskType 1.
            process.RunManufactureProcess(task, 0, "J7", new Dictionary<string, string> { { "TaskType", "1" } });
            // An ORDER_TYPE 2 row for the task's 5 pieces.
            DbHelper.Execute("insert into WMS_STORAGE_ORDER (P_ID, ORDER_ID, ITEM_ID, ORDER_TYPE, MATERIAL_ID, MATERIAL_NAME, ORDER_NUM, STORAGE_NUM, SEQ_NO, CREATE_DATE, STATUS) values (@id, @task, 'B1', 2, 'CP-001', '换热器', 5, 5, 1, now(), 0)", new { id, task });
            SiteClient keeper = SiteClient.SignedIn("ZHANGSAN", "123456");
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            JToken row = ((JArray)keeper.DirectEvent(page, "sreNeedStorageList.Read")["data"]).Single(r => (string)r["P_ID"] == id);
            double before = Stock("CP-001", "2");
            Assert.Contains("入库成功", SiteClient.Messages(keeper.DirectMethod(page, "SaveStorageInfo", null, new { hidJson = new JArray(row).ToString(), dfStart = today, dfEnd = today })));
            // The receipt moves the task on to J9 while stock in warehouse 2 grows by 5.
            Assert.Equal("J9", process.GetManufactrueProcess(task).STATUS);
            Assert.Equal(before + 5, Stock("CP-001", "2"));
            Assert.Contains(id, keeper.DirectEvent(page, "sreCompleteStorageList.Read", new { dfStart = today, dfEnd = today })["data"].ToString());

            // The undo posts ORDER_ID along with P_ID; afterwards the task reads J8 and stock is
            // back where it started.
            Assert.Contains("撤销入库成功", SiteClient.Messages(keeper.DirectMethod(page, "CancelStorageInfo", null, new { hidJson = new JArray(new JObject { ["P_ID"] = id, ["ORDER_ID"] = task }).ToString(), dfStart = today, dfEnd = today })));
            Assert.Equal("J8", process.GetManufactrueProcess(task).STATUS);
            Assert.Equal(before, Stock("CP-001", "2"));
            Assert.Contains(id, keeper.DirectEvent(page, "sreNeedStorageList.Read")["data"].ToString());
        }

        [Fact]
        public void Outbound_RefusedBeyondStockTakesStockAndRunsTheTaskUndoPutsItBack()
        {
            const string page = "WMS/Outbound.aspx";
            bllManufacture manufacture = new bllManufacture();
            bllManufactureProcess process = new bllManufactureProcess();
            string task = "A" + manufacture.GetTaskNo();
            manufacture.AddNewTask(new MMS_ORDER { ORDER_ID = task, PARENT_ID = "100000", MATERIAL_ID = "CP-001", MATERIAL_NAME = "换热器", MATERIAL_NUM = 5, BILL_ID = "BL2026001", STATUS = "G0" });
            while (process.GetManufactrueProcess(task).STATUS != "J5") process.RunManufactureProcess(task, 0, process.GetManufactrueProcess(task).STATUS);
            // The loop above stops at J5, the status the outbound step expects.
            double before = Stock("LS-M16", "1");
            // The requested amount is one more than the current stock.
            DbHelper.Execute("insert into WMS_OUTBOUND_ORDER (P_ID, ORDER_ID, ORDER_TYPE, MATERIAL_ID, MATERIAL_NAME, MATERIAL_NUM, OUTBOUND_NUM, STATUS, SEQ_NO, CREATE_DATE) values ('L1', @task, 0, 'LS-M16', '螺栓', @num, @num, 0, 1, now())", new { task, num = before + 1 });
            SiteClient keeper = SiteClient.SignedIn("ZHANGSAN", "123456");
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            string rows = new JArray(((JArray)keeper.DirectEvent(page, "sreNeedOutboundList.Read")["data"]).Single(r => (string)r["ORDER_ID"] == task)).ToString();
            var form = new { hidJson = rows, dfStart = today, dfEnd = today };
            Assert.Contains("出库失败", SiteClient.Messages(keeper.DirectMethod(page, "SaveOutboundInfo", null, form)));
            // The refused outbound leaves stock untouched.
            Assert.Equal(before, Stock("LS-M16", "1"));
            // After lowering the amount to 2, the same form is posted again.
            DbHelper.Execute("update WMS_OUTBOUND_ORDER set OUTBOUND_NUM=2 where ORDER_ID=@task", new { task });
            Assert.Contains("出库成功", SiteClient.Messages(keeper.DirectMethod(page, "SaveOutboundInfo", null, form)));
            Assert.Equal(before - 2, Stock("LS-M16", "1"));
            // The outbound takes 2 from stock and moves the task to J6.
            Assert.Equal("J6", process.GetManufactrueProcess(task).STATUS);
            Assert.Contains(task, keeper.DirectEvent(page, "sreCompleteOutboundList.Read", new { dfStart = today, dfEnd = today })["data"].ToString());
            // GetGrid for the task lists the material that went out.
            Assert.Contains("螺栓", keeper.DirectMethod(page, "GetGrid", new object[] { new { id = task } }).ToString());

            Assert.Contains("撤销出库成功", SiteClient.Messages(keeper.DirectMethod(page, "CancelOutboundInfo", null, form)));
            Assert.Equal(before, Stock("LS-M16", "1"));
            Assert.Contains(task, keeper.DirectEvent(page, "sreNeedOutboundList.Read")["data"].ToString());
        }

        [Fact]
        public void Statistics_ListsStockOfTheChosenClassificationAndAnalysisShowsOneMaterial()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            // Filtering by the classification lists GB_6_Q235 but not CP-001.
            string all = admin.DirectEvent("WMS/InventoryStatistics.aspx", "sreInventory.Read", new { hdnClassification = "100100" })["data"].ToString();
            Assert.Contains("GB_6_Q235", all);
            Assert.DoesNotContain("CP-001", all);
            // The analysis page for a single material shows its name and a chart.
            string page = admin.Get("WMS/InventoryAnalysis.aspx?ID=GB_6_Q235").Content.ReadAsStringAsync().Result;
            Assert.Contains("钢板", page);
            Assert.Contains("x-chart", page);
        }

        [Fact]
        public void Correction_OnlyStorekeepersCreateAndStockChangesWhenSubmitted()
        {
            const string page = "WMS/InventoryCorrection.aspx";
            // A correction for warehouse 1 that sets the counted quantity to 7.
            string json = JsonConvert.SerializeObject(new { Warehouse_id = 1, MATERIAL_ID = "LS-M16", C_INVENTORY_NUM = 7, REMARK = "盘盈" });
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            admin.Get(page);
            // admin is refused because that user is not a storekeeper.
            Assert.Contains("不是库管员", SiteClient.Messages(admin.DirectEvent(page, "btnSave.Click", new { hdnJson = json, hdnUserId = "admin" })));

            SiteClient keeper = SiteClient.SignedIn("ZHANGSAN", "123456");
            string user = "6f1c2a3e-5b7d-4e8f-9a0b-1c2d3e4f5a01";
            double before = Stock("LS-M16", "1");
            // An empty hdnPID makes the save create a new correction.
            Assert.Contains("保存成功", SiteClient.Messages(keeper.DirectEvent(page, "btnSave.Click", new { hdnJson = json, hdnUserId = user, hdnPID = "" })));
            JToken row = ((JArray)keeper.DirectEvent(page, "sreCorrection.Read", new { hdnUserId = user })["data"]).First;
            string id = (string)row["P_ID"];
            // INVENTORY_NUM records the stock at the time of saving, and stock itself is unchanged
            // until the correction is submitted.
            Assert.Equal(before, (double)row["INVENTORY_NUM"]);
            Assert.Equal(before, Stock("LS-M16", "1"));
            Assert.Contains("LS-M16", keeper.DirectMethod("WMS/CorrectionDetailMx.aspx?PID=" + id, "GetMMlist", null, new { hdnPID = id, CombWarehouse = "1", CombWarehouse_value = "1" }).ToString());
            // The detail export returns a file whose name ends in .xls.
            Assert.EndsWith(".xls", keeper.Raw("WMS/CorrectionDetailMx.aspx?PID=" + id, new { __DirectEvent = "btnExport.Click", CombWarehouse = "1", hdnPID = id }).Content.Headers.ContentDisposition.FileName);

            Assert.Contains("提交成功", SiteClient.Messages(keeper.DirectMethod(page, "Submit", new object[] { id })));
            // Submitting sets the stock to the counted 7, whatever it was before.
            Assert.Equal(7, Stock("LS-M16", "1"));
            // Once submitted, the correction can be neither submitted again nor deleted.
            Assert.Contains("提交失败", SiteClient.Messages(keeper.DirectMethod(page, "Submit", new object[] { id })));
            Assert.Contains("删除失败", SiteClient.Messages(keeper.DirectMethod(page, "Delete", new object[] { id })));
        }
    

        [Fact]
        public void Delivery_ExportsTheChosenLinesAndSendingMakesTheirOutboundOrders()
        {
            const string page = "WMS/Delivery.aspx";
            SiteClient keeper = SiteClient.SignedIn("ZHANGSAN", "123456");
            // The delivery number is CH followed by the first 8 characters of the row id.
            string id = Guid.NewGuid().ToString(), no = "CH" + id.Substring(0, 8), today = DateTime.Today.ToString("yyyy-MM-dd");
            // A delivery line for 2 pieces with DELIVERY_TYPE 1.
            DbHelper.Execute("insert into MKM_DELIVERY_LIST (P_ID, DELIVERY_NO, MKM_ORDER_ID, MATERIAL_ID, MATERIAL_NAME, DELIVERY_NUM, DELIVERY_TYPE, INTRUCT_DATE) values (@id, @no, 'SO-FH', 'FH-01', '齿轮箱', 2, 1, now())", new { id, no });
            try
            {
                JToken line = ((JArray)keeper.DirectEvent(page, "sreNeedOutboundList.Read")["data"]).Single(r => (string)r["P_ID"] == id);
                var fields = new { hidJson = new JArray(line).ToString(), dfStart = today, dfEnd = today };
                // SaveAsExcelInfo is posted raw with empty arguments and the chosen lines, so the
                // answer is the file itself.
                var xls = keeper.Raw(page, new { __DirectMethod = "SaveAsExcelInfo", __DirectArgs = "[]", fields.hidJson });
                Assert.Contains("attachment", xls.Content.Headers.ContentDisposition.ToString());
                Assert.Contains(no, xls.Content.ReadAsStringAsync().Result);
                Assert.Contains("发货成功", SiteClient.Messages(keeper.DirectMethod(page, "SaveOutboundInfo", null, fields)));
                Assert.DoesNotContain(id, keeper.DirectEvent(page, "sreNeedOutboundList.Read")["data"].ToString());
                // Sending creates an outbound order whose RESOURCE_ID is the delivery number, with
                // ORDER_TYPE 1, OUTBOUND_NUM 2 and STATUS 0.
                Assert.Equal(no + "/1/2/0", DbHelper.Scalar("select concat(RESOURCE_ID, '/', ORDER_TYPE, '/', OUTBOUND_NUM, '/', STATUS) from WMS_OUTBOUND_ORDER where P_ID=@id and ORDER_ID='SO-FH'", new { id }));
            }
            finally
            {
                // Removes both the outbound order and the delivery line even when an assertion
                // fails, so the next run starts without them.
                DbHelper.Execute("delete from WMS_OUTBOUND_ORDER where P_ID=@id; delete from MKM_DELIVERY_LIST where P_ID=@id", new { id });
            }
        }
    }
}
