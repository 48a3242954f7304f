using System;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Bussiness.WFS;
using Newtonsoft.Json.Linq;
using PeltaroWf.Engine.Service;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>Statistics (CS) and finance (FMS).</summary>
    public class CsFmsTests
    {
        private static string NewCode(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        }

        private static JArray Rows(JObject answer)
        {
            return (JArray)answer["data"];
        }

        [Fact]
        public void InboundAndOutboundQuantities_ListTheDetailLinesOfTheDateRange()
        {
            string material = NewCode("CSM");
            DbHelper.Execute("insert into WMS_STORAGE (P_ID, MATERIAL_ID, MATERIAL_NAME, STORAGE_NUM, STORAGE_DATE) values (@material, @material, '螺母', 7, '2026-02-03 16:00:00')", new { material });
            DbHelper.Execute("insert into WMS_OUTBOUND (P_ID, MATERIAL_ID, MATERIAL_NAME, OUTBOUND_NUM, OUTBOUND_DATE) values (@material, @material, '螺母', 3, '2026-02-03 17:00:00')", new { material });
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            var range = new { materid = material, RKDate1 = "2026-02-01", RKDate2 = "2026-02-03" };
            Assert.Equal(7m, (decimal)Rows(admin.DirectEvent("CS/INVENTORY_innum.aspx", "dqkcStore.Read", range)).Single()["入库数量"]);
            Assert.Equal(3m, (decimal)Rows(admin.DirectEvent("CS/INVENTORY_outnum.aspx", "dqkcStore.Read", range)).Single()["出库数量"]);
            Assert.Empty(Rows(admin.DirectEvent("CS/INVENTORY_innum.aspx", "dqkcStore.Read", new { materid = material, RKDate1 = "2026-02-04", RKDate2 = "2026-02-05" })));
        }

        [Fact]
        public void StockQuantity_SumsTheMaterialOverTheChosenWarehouse()
        {
            string code = NewCode("CSI"), store = NewCode("W");
            DbHelper.Execute("insert into WMS_WAREHOUSE (WAREHOUSE_ID, WAREHOUSE_NAME) values (@store, @store)", new { store });
            DbHelper.Execute("insert into WMS_INVENTORY (P_ID, MATERIAL_ID, MATERIAL_CODE, MATERIAL_NAME, WAREHOUSE_ID, AMOUNT) values (@p1, @code, @code, '垫片', @store, 4), (@p2, @code, @code, '垫片', '1', 6)",
                new { p1 = code + "1", p2 = code + "2", code, store });
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            const string page = "CS/INVENTORY_num.aspx";
            Assert.Equal(10m, (decimal)Rows(admin.DirectEvent(page, "dqkcStore.Read", new { materid = code, cbxorganization = "全部" })).Single()["库存量"]);
            Assert.Equal(4m, (decimal)Rows(admin.DirectEvent(page, "dqkcStore.Read", new { materid = code, cbxorganization = store })).Single()["库存量"]);
        }

        [Fact]
        public void WmsStock_IsWhatTheWmsWasSentInLessOut_ExportedToExcel()
        {
            string sku = NewCode("WMSQ");
            WebServiceHelper.HttpApi(SiteClient.WmsUrl + "sku/create", new { skuList = new[] { new { skuCode = sku, skuName = "阀门" } } }, "post");
            WebServiceHelper.HttpApi(SiteClient.WmsUrl + "order/inbound/create", new { orderNo = sku + "I", detailList = new[] { new { skuCode = sku, qty = 5 } } }, "post");
            WebServiceHelper.HttpApi(SiteClient.WmsUrl + "order/outbound/create", new { orderNo = sku + "O", detailList = new[] { new { skuCode = sku, qty = 2 } } }, "post");
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            const string page = "CS/INVENTORY_num_wms.aspx";
            Assert.Equal(3m, (decimal)Rows(admin.DirectEvent(page, "dqkcStore.Read", new { materid = sku })).Single()["qty"]);
            var xls = admin.Raw(page, new { __EVENTTARGET = "", __DirectEvent = "btnExcel.Click", materid = sku });
            Assert.Contains("attachment", xls.Content.Headers.ContentDisposition.ToString());
        }

        [Fact]
        public void ConfiguredQuery_FieldsFromItsParametersWhoseValuesReachItsProcedure_ExportedAsCsv()
        {
            string code = NewCode("CSQ");
            DbHelper.Execute("insert into WMS_INVENTORY (P_ID, MATERIAL_ID, MATERIAL_CODE, MATERIAL_NAME, WAREHOUSE_ID, AMOUNT) values (@code, @code, @code, @code, '2', 9)", new { code });
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            const string page = "CS/ComprehensiveStatistics.aspx?FLAG=KCCX";
            string form = admin.Get(page).Content.ReadAsStringAsync().Result;
            Assert.Contains("name=\"KCCX_NAME\"", form);
            Assert.Contains("成品库", form);
            string grid = (string)admin.DirectMethod(page, "GetResultByFilter", new object[0], new { hdnJson = "{\"KCCX_NAME\":\"" + code + "\",\"KCCX_WH\":\"2\"}" })["updates"]["gplResult"];
            Assert.Contains(code, grid);
            Assert.DoesNotContain(code, (string)admin.DirectMethod(page, "GetResultByFilter", new object[0], new { hdnJson = "{\"KCCX_NAME\":\"" + code + "\",\"KCCX_WH\":\"1\"}" })["updates"]["gplResult"]);
            var csv = admin.Raw(page, new { __EVENTTARGET = "", __DirectMethod = "ToExcel", __DirectArgs = "[]", hdnJson = "{\"KCCX_NAME\":\"" + code + "\",\"KCCX_WH\":\"\"}" });
            Assert.Contains("\"" + code + "\"", csv.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void MarketOrders_FilteredByTheMediumOfTheirLines_ExportedWith24HourTimes_DocumentsOpenForTheOrder()
        {
            string order = NewCode("SO");
            DbHelper.Execute("insert into MKM_ORDER (ORDER_ID, CUSTOMER, STATUS, CREATE_DATE) values (@order, @order, '1', '2026-03-01 15:30:00')", new { order });
            DbHelper.Execute("insert into MKM_ORDER_DETAIL (P_ID, ORDER_ID, MATERIAL_NAME, MATERIAL_NUM) values (@order, @order, '电加热器', 2)", new { order });
            DbHelper.Execute("insert into WELVALIA_APPENDPROPERTY_INSTANCE (PROPERTYINSTANCE_ID, PROPERTY_ID, PROPERTYINSTANCE_KEY, PROPERTYINSTANCE_VALUE) values (@order, 'MKM_MEDIUM', @order, '导热油')", new { order });
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            const string page = "CS/MarketOrderQuery.aspx";
            var filter = new { hdnAppendFunctionID = "MKM_ORDER_DETAIL", tfdCustomerName = order, tfdProductName = "加热", MKM_MEDIUM = "导热" };
            string grid = (string)admin.DirectMethod(page, "GetResultByFilter", new object[0], filter)["updates"]["gplResult"];
            Assert.Contains("导热油", grid);
            Assert.Contains("onGroupCommand", grid);
            Assert.DoesNotContain(order, (string)admin.DirectMethod(page, "GetResultByFilter", new object[0], new { hdnAppendFunctionID = "MKM_ORDER_DETAIL", tfdCustomerName = order, MKM_MEDIUM = "蒸汽" })["updates"]["gplResult"]);
            string csv = admin.Raw(page, new { __EVENTTARGET = "", __DirectEvent = "btnExcel.Click", hdnAppendFunctionID = "MKM_ORDER_DETAIL", tfdCustomerName = order }).Content.ReadAsStringAsync().Result;
            Assert.Contains("\"2026-03-01 15:30:00\"", csv);
            Assert.Contains("value=\"" + order + "\"", admin.Get("CS/MarketOrderDocs.aspx?OrderID=" + order).Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void QueryConfiguration_SavesAQueryWithItsUrlAndDeletesItWithItsParameters()
        {
            string flag = NewCode("Q");
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            const string page = "CS/QueryConfiguration.aspx";
            admin.DirectEvent(page, "btnSave.Click", new { hdnJson = "{\"P_ID\":\"\",\"QUERY_ID\":\"" + flag + "\",\"QUERY_NAME\":\"测试查询\"}" });
            string pid = (string)DbHelper.Scalar("select P_ID from CS_QUERY where QUERY_ID=@flag and QUERY_URL=@url", new { flag, url = "~/CS/ComprehensiveStatistics.aspx?FLAG=" + flag });
            Assert.Contains(flag, Rows(admin.DirectEvent(page, "sreQueryList.Read")).ToString());
            DbHelper.Execute("insert into CS_QUERY_DETAIL (P_ID, QUERY_P_ID, PARA_NAME, PARA_TYPE, IO_TYPE) values (@p, @pid, '名称', 1, 0)", new { p = flag, pid });
            Assert.Contains("删除成功", SiteClient.Messages(admin.DirectMethod(page, "DeleteQuery", new object[] { pid })));
            Assert.Equal(0L, Convert.ToInt64(DbHelper.Scalar("select count(*) from CS_QUERY_DETAIL where QUERY_P_ID=@pid", new { pid })));
        }

        [Fact]
        public void QueryParameters_SavedEditedShownWithThePreviewOfTheirOwnQueryAndRemoved()
        {
            string flag = NewCode("Q"), pid = NewCode("CSP");
            DbHelper.Execute("insert into CS_QUERY (P_ID, QUERY_ID, LAYOUT) values (@pid, @flag, 'column')", new { pid, flag });
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string page = "CS/QueryParaConfig.aspx?PID=" + pid;
            var query = new { hdnQueryId = pid };
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(page, "SaveInPara", new object[] { "", new { PARA_NAME = "名称", PARA_TYPE = "1" } }, query)));
            string para = (string)Rows(admin.DirectEvent(page, "sreInPara.Read", query)).Single()["P_ID"];
            Assert.Empty(Rows(admin.DirectEvent(page, "sreOutPara.Read", query)));
            Assert.Contains("tfd" + para, (string)admin.DirectMethod(page, "SaveEdit", new object[] { para, "COLUMN_WIDTH", "", 0.5, null }, query)["updates"]["fpnlPreview"]);
            Assert.Equal(0.5m, (decimal)DbHelper.Scalar("select COLUMN_WIDTH from CS_QUERY_DETAIL where P_ID=@para", new { para }));
            // opened from 参数与预览: the page itself, its parameter types read when the editor opens
            Assert.Contains("sbxParaType", admin.Get("CS/QueryPara.aspx?PID=" + pid).Content.ReadAsStringAsync().Result);
            Assert.Equal(4, Rows(admin.DirectEvent("CS/QueryPara.aspx?PID=" + pid, "sreParaType.Read", new { hdnQueryId = pid, sbxIOType = "0" })).Count);
            JObject display = admin.DirectEvent("CS/QueryPara.aspx?PID=" + pid, "pnlDisplay.Activate", query);
            Assert.Contains("FLAG=" + flag, (string)display["updates"]["pnlPreview"]);
            Assert.Contains("名称", (string)display["updates"]["gpnlParaList"]);
            Assert.Contains("移除成功", SiteClient.Messages(admin.DirectMethod(page, "DeleteInPara", new object[] { para }, query)));
            Assert.Null(DbHelper.Scalar("select 1 from CS_QUERY_DETAIL where P_ID=@para", new { para }));
        }

        private static JToken OpenOrder(SiteClient user, string page, string store, string order)
        {
            return Rows(user.DirectEvent(page, store + ".Read", new { dfStart = "2026-01-01", dfEnd = DateTime.Now.ToString("yyyy-MM-dd") })).SingleOrDefault(r => (string)r["ORDER_ID"] == order);
        }

        [Fact]
        public void Receipt_ReducesTheOpenAmountAndAPaidOrderLeavesTheList_RemovingRestoresIt()
        {
            string order = NewCode("SO");
            DbHelper.Execute("insert into MKM_ORDER (ORDER_ID, CUSTOMER, ORDER_AMOUNT, CREATE_DATE) values (@order, '客户甲', 1000, now())", new { order });
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            const string page = "FMS/ReceiptManagement.aspx";
            var fields = new { hdnOrder = order, hdnMoney = "1000" };
            Assert.True((bool)admin.DirectMethod(page, "SaveMoney", new object[] { "", new { PAY_DATE = "2026-03-01", AMOUNT = "400", REMARK = "首款" } }, fields)["result"]);
            Assert.Equal(600m, (decimal)OpenOrder(admin, page, "sreReceiptList", order)["OPEN_AMOUNT"]);
            Assert.True((bool)admin.DirectMethod(page, "SaveMoney", new object[] { "", new { PAY_DATE = "2026-03-02", AMOUNT = "600", REMARK = "尾款" } }, fields)["result"]);
            Assert.Null(OpenOrder(admin, page, "sreReceiptList", order));
            JArray money = Rows(admin.DirectEvent(page, "sreMoney.Read", fields));
            Assert.Equal(2, money.Count);
            Assert.Contains("移除成功", SiteClient.Messages(admin.DirectMethod(page, "RemoveMoney", new object[] { (string)money[1]["P_ID"] }, fields)));
            Assert.Equal(600m, (decimal)OpenOrder(admin, page, "sreReceiptList", order)["OPEN_AMOUNT"]);
        }

        [Fact]
        public void Payment_RecordedAgainstAPurchaseOrderReducesWhatIsStillToPay()
        {
            string order = NewCode("PO");
            DbHelper.Execute("insert into PMS_ORDER (ORDER_ID, SUPPLIER_NAME, CONTRACT_PRICE, CREATE_DATE) values (@order, '供应商乙', 500, now())", new { order });
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            const string page = "FMS/Payment.aspx";
            Assert.True((bool)admin.DirectMethod(page, "SaveMoney", new object[] { "", new { PAY_DATE = "2026-03-01", AMOUNT = "200", REMARK = "" } }, new { hdnOrder = order, hdnMoney = "500" })["result"]);
            Assert.Equal(300m, (decimal)OpenOrder(admin, page, "srePaymentList", order)["OPEN_AMOUNT"]);
            Assert.Equal(2, Convert.ToInt32(DbHelper.Scalar("select PAY_TYPE from FMS_RECEIPT where ORDER_ID=@order", new { order })));
        }

        [Fact]
        public void InvoiceRegister_ListsEachTypeOnItsOwnPageSavesAndDeletes()
        {
            string no = NewCode("FP");
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent("FMS/Invoice.aspx?Type=2", "btnSave.Click",
                new { hdnPID = "", hdnJson = "{\"INVOICE_ID\":\"" + no + "\",\"INVOICE_TYPE\":\"2\",\"INVOICE_DATE\":\"2026-12-01\",\"INVOICE_AMOUNT\":\"80\"}" })));
            JToken row = Rows(admin.DirectEvent("FMS/Invoice.aspx?Type=2", "sreInvoiceList.Read")).Single(r => (string)r["INVOICE_ID"] == no);
            Assert.DoesNotContain(no, Rows(admin.DirectEvent("FMS/Invoice.aspx?Type=1", "sreInvoiceList.Read")).ToString());
            Assert.Contains("删除成功", SiteClient.Messages(admin.DirectMethod("FMS/Invoice.aspx?Type=2", "DeleteInvoiceList", new object[] { (string)row["P_ID"] })));
            Assert.Null(DbHelper.Scalar("select 1 from FMS_INVOICE where INVOICE_ID=@no", new { no }));
        }

        [Fact]
        public void InvoiceLinkedToAnOrder_LeavesTheNeedingInvoiceListAndShowsChecked()
        {
            string order = NewCode("SO"), pid = NewCode("FPP");
            DbHelper.Execute("insert into MKM_ORDER (ORDER_ID, CUSTOMER, ORDER_AMOUNT, CREATE_DATE) values (@order, '客户丙', 300, now())", new { order });
            DbHelper.Execute("insert into FMS_INVOICE (INVOICE_ID, P_ID, INVOICE_TYPE, INVOICE_AMOUNT) values (@pid, @pid, 1, 300)", new { pid });
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            const string page = "FMS/InvoiceManagement.aspx";
            var range = new { dfStart = "2026-01-01", dfEnd = DateTime.Now.ToString("yyyy-MM-dd") };
            Assert.Contains(order, Rows(admin.DirectEvent(page, "sreNeedInvoiceList.Read", range)).ToString());
            admin.DirectEvent(page, "btnSave.Click", new { hdnOrder = "[{\"ORDER_ID\":\"" + order + "\"}]", hdnInvoice = "[{\"P_ID\":\"" + pid + "\"}]" });
            Assert.DoesNotContain(order, Rows(admin.DirectEvent(page, "sreNeedInvoiceList.Read", range)).ToString());
            Assert.Equal("1", (string)Rows(admin.DirectEvent(page, "sreInvoiceList.Read", new { hdnOrderId = order })).Single(r => (string)r["P_ID"] == pid)["FLAG"]);
        }

        [Fact]
        public void AfterSalesTaskOutOfWarranty_IsInvoicedAndPaidOnTheAfterSalesPages()
        {
            string task = NewCode("HYPTM"), pid = NewCode("FPA");
            DbHelper.Execute("insert into PTM_TASK (TASK_ID, CUSTOM_ID, GUARANTEE_FLAG, CREATE_DATE) values (@task, '客户戊', 0, now())", new { task });
            DbHelper.Execute("insert into PTM_MATERIAL_BILL (P_ID, TASK_ID, MATERIAL_NUM, MATERIAL_PRICE) values (@task, @task, 2, 50)", new { task });
            DbHelper.Execute("insert into PTM_TASK_COST (COST_ID, TASK_ID, COST_NUM) values (@task, @task, 30)", new { task });
            DbHelper.Execute("insert into FMS_INVOICE (INVOICE_ID, P_ID, INVOICE_TYPE, INVOICE_AMOUNT) values (@pid, @pid, 3, 130)", new { pid });
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            const string page = "FMS/InvoiceAfterSale.aspx";
            Assert.Equal(130m, (decimal)OpenOrder(admin, page, "sreNeedInvoiceList", task)["ORDER_AMOUNT"]);
            admin.DirectEvent(page, "btnSave.Click", new { hdnOrder = "[{\"ORDER_ID\":\"" + task + "\"}]", hdnInvoice = "[{\"P_ID\":\"" + pid + "\"}]" });
            Assert.Null(OpenOrder(admin, page, "sreNeedInvoiceList", task));
            Assert.True((bool)admin.DirectMethod("FMS/ReceiptAfterSales.aspx", "SaveMoney", new object[] { "", new { PAY_DATE = "2026-03-01", AMOUNT = "100", REMARK = "" } }, new { hdnOrder = task, hdnMoney = "130" })["result"]);
            Assert.Equal(30m, (decimal)OpenOrder(admin, "FMS/ReceiptAfterSales.aspx", "sreReceiptList", task)["OPEN_AMOUNT"]);
        }

        [Fact]
        public void PurchaseInvoiceLinkedToAPurchaseOrder_LeavesTheListAndShowsChecked()
        {
            string order = NewCode("PO"), pid = NewCode("FPC");
            DbHelper.Execute("insert into PMS_ORDER (ORDER_ID, SUPPLIER_NAME, CONTRACT_PRICE, CREATE_DATE) values (@order, '供应商丁', 120, now())", new { order });
            DbHelper.Execute("insert into FMS_INVOICE (INVOICE_ID, P_ID, INVOICE_AMOUNT) values (@pid, @pid, 120), (@sales, @sales, 120)", new { pid, sales = pid + "S" });
            DbHelper.Execute("update FMS_INVOICE set INVOICE_TYPE=2 where P_ID=@sales", new { sales = pid + "S" });
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            const string page = "FMS/PurchaseInvoice.aspx";
            Assert.NotNull(OpenOrder(admin, page, "sreNeedInvoiceList", order));
            Assert.DoesNotContain(pid + "S", Rows(admin.DirectEvent(page, "sreInvoiceList.Read", new { hdnOrderId = order })).ToString());
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(page, "btnSave.Click", new { hdnOrder = "[{\"ORDER_ID\":\"" + order + "\"}]", hdnInvoice = "[{\"P_ID\":\"" + pid + "\"}]" })));
            Assert.Null(OpenOrder(admin, page, "sreNeedInvoiceList", order));
            Assert.Equal("1", (string)Rows(admin.DirectEvent(page, "sreInvoiceList.Read", new { hdnOrderId = order })).Single(r => (string)r["P_ID"] == pid)["FLAG"]);
        }

        [Fact]
        public void CostItemParameter_SavedToTheItemOfThePageAndEdited()
        {
            string item = NewCode("IT");
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string page = "FMS/ItemEdit.aspx?PID=" + item;
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(page, "btnSave.Click", new { hdnItemId = item, hdnJson = "{\"P_ID\":\"\",\"PARA_NAME\":\"长度\",\"PARA_TYPE\":\"1\"}" })));
            string pid = (string)Rows(admin.DirectEvent(page, "sreItemPara.Read", new { hdnItemId = item })).Single()["P_ID"];
            admin.DirectEvent(page, "btnSave.Click", new { hdnItemId = item, hdnJson = "{\"P_ID\":\"" + pid + "\",\"PARA_NAME\":\"宽度\",\"PARA_TYPE\":\"1\"}" });
            Assert.Equal("宽度", (string)Rows(admin.DirectEvent(page, "sreItemPara.Read", new { hdnItemId = item })).Single()["PARA_NAME"]);
        }

        [Fact]
        public void OrderCost_SumsMaterialLabourAndFreightOfEachOrderLine_DrillsDownAndShowsTheDesignFlow()
        {
            string order = NewCode("SO"), line = order + "L", part = NewCode("M"), batch = NewCode("B");
            DbHelper.Execute("insert into MKM_ORDER (ORDER_ID, BATCH_CODE, CUSTOMER, CREATE_DATE) values (@order, @batch, '客户己', now())", new { order, batch });
            DbHelper.Execute("insert into MKM_ORDER_DETAIL (P_ID, ORDER_ID, MATERIAL_ID, MATERIAL_NAME, MATERIAL_NUM) values (@line, @order, 'P1', '加热器', 2)", new { line, order });
            DbHelper.Execute("insert into MMS_ORDER_BILL (P_ID, ORDER_ID, PARENT_ID, MATERIAL_ID, MATERIAL_NUM, ACTIVE_FLAG, INSTOCK_FLAG) values (@r, @line, null, 'P1', 1, 1, 1), "
                + "(@c, @line, @r, @part, 3, 1, 1)", new { r = line + "R", c = line + "C", line, part });
            DbHelper.Execute("update MMS_ORDER_BILL set PARENT_MATERIAL_ID='P1' where P_ID=@c", new { c = line + "C" });
            DbHelper.Execute("insert into WMS_INVENTORY (P_ID, MATERIAL_ID, MATERIAL_CODE, WAREHOUSE_ID, AMOUNT, PRICE) values (@part, @part, @part, '1', 10, 5)", new { part });
            DbHelper.Execute("insert into MMS_ORDER_PROCESS (P_ID, ORDER_ID, PROCESS_NAME, HOUR, HOUR_COST) values (@line, @line, '焊接', 2, 40)", new { line });
            DbHelper.Execute("insert into MKM_DELIVERY_LIST (P_ID, DELIVERY_NO, BATCH_CODE) values (@batch, @batch, @batch)", new { batch });
            DbHelper.Execute("insert into MKM_DELIVERY_COST (P_ID, DELIVERY_NO, COST) values (@batch, @batch, 15)", new { batch });
            DbHelper.Execute("insert into MKM_DELIVERY_COST_LIST (COST_PID, LIST_PID) values (@batch, @batch)", new { batch });
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            const string page = "FMS/Cost.aspx";
            var range = new { dfdStart = DateTime.Today.ToString("yyyy-MM-dd"), dfdEnd = DateTime.Today.ToString("yyyy-MM-dd") };
            JToken row = Rows(admin.DirectEvent(page, "sreRecentOrder.Read", range)).Single(r => (string)r["ORDER_ID"] == order);
            Assert.Equal(new[] { 30m, 80m, 15m }, new[] { (decimal)row["WLF"], (decimal)row["RGF"], (decimal)row["YF"] });
            Assert.Contains("<td>6</td>", (string)admin.DirectMethod(page, "ShowMaterial", new object[] { "P1", "2", line })["updates"]["MaterialWin"]);
            Assert.Contains("焊接", (string)admin.DirectMethod(page, "ShowProcess", new object[] { "P1", "2", line })["updates"]["ProcessWin"]);
            Assert.Contains("没查询到该流程", SiteClient.Messages(admin.DirectEvent(page, "gpnlRecentOrder.Design", range, new { commandName = "Design", orderId = order })));
            WorkflowService engine = new WorkflowService();
            engine.StartProcess(Guid.Parse(bllOrderDesignProcess.OrderDesignProcessId), order, "设计", "0", "系统管理员", null);
            string id = engine.GetProcessInstance(Guid.Parse(bllOrderDesignProcess.OrderDesignProcessId), order).ID.ToString();
            Assert.StartsWith("ViewProcess('" + id + "');", (string)admin.DirectEvent(page, "gpnlRecentOrder.Design", range, new { commandName = "Design", orderId = order })["script"]);
        }

        [Fact]
        public void FinanceShellPages_Open()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            foreach (string page in new[] { "FMS/CostAccount.aspx", "FMS/ParaEdit.aspx", "FMS/Welcome.aspx" })
                Assert.Contains("id=\"form1\"", admin.Get(page).Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void Statistics_FieldsFromTheInputParametersOfTheQueryRunItsProcedure()
        {
            string code = NewCode("CSS");
            DbHelper.Execute("insert into WMS_INVENTORY (P_ID, MATERIAL_ID, MATERIAL_CODE, MATERIAL_NAME, WAREHOUSE_ID, AMOUNT) values (@code, @code, @code, @code, '1', 2)", new { code });
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            const string page = "CS/Statistics.aspx?FLAG=KCCX&PID=CS-KCCX";
            Assert.Contains("id=\"sbxKCCX_WH_input\"", admin.Get(page).Content.ReadAsStringAsync().Result);
            string grid = (string)admin.DirectMethod(page, "GetResultByFilter", new object[0], new { hdnJson = "{\"KCCX_NAME\":\"" + code + "\",\"KCCX_WH\":\"\"}" })["updates"]["gplResult"];
            Assert.Contains(code, grid);
            Assert.DoesNotContain("GB_6_Q235", grid);
        }

        [Fact]
        public void CostItemTree_ANewNodeNamedOnTheTreeIsSavedUnderTheMaterialAndRenamed()
        {
            string material = NewCode("FMM"), item = NewCode("ITM");
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string page = "FMS/Item.aspx?ID=" + material;
            Assert.Contains("新的成本项", (string)admin.DirectEvent(page, "btnAdd.Click")["script"]);
            Assert.Contains("成功", SiteClient.Messages(admin.DirectMethod(page, "Edit", new object[] { material, item, "ITEM_NAME", "新的成本项", "人工费", null })));
            Assert.Equal(material, (string)DbHelper.Scalar("select MATERIAL_ID from FMS_PRICE_ITEM where ITEM_ID=@item and PARENT_ID=@material", new { item, material }));
            admin.DirectMethod(page, "Edit", new object[] { material, item, "ITEM_NAME", "人工费", "制造费", null });
            Assert.Contains("制造费", admin.Get(page).Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void CostingItemsOfAMaterial_SavedAndListed()
        {
            string material = NewCode("FMM");
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string page = "FMS/PriceItem.aspx?PID=" + material;
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(page, "btnSave.Click", new { hdnMaterialId = material, hdnJson = "{\"ITEM_ID\":\"\",\"ITEM_NAME\":\"运费\"}" })));
            Assert.Equal("运费", (string)Rows(admin.DirectEvent(page, "sreMaterialItem.Read", new { hdnMaterialId = material })).Single()["ITEM_NAME"]);
        }

        [Fact]
        public void ProductsForCostSetup_AreTheSelfMadeMaterials()
        {
            string products = Rows(SiteClient.SignedIn("admin", "admin123").DirectEvent("FMS/Para.aspx", "sreProductList.Read")).ToString();
            Assert.Contains("CP-001", products);
            Assert.DoesNotContain("GB_6_Q235", products);
        }

        private static string OrderLine()
        {
            string order = NewCode("SO");
            DbHelper.Execute("insert into MKM_ORDER (ORDER_ID, CUSTOMER, CREATE_DATE) values (@order, '客户戊', now())", new { order });
            DbHelper.Execute("insert into MKM_ORDER_DETAIL (P_ID, ORDER_ID, MATERIAL_ID, MATERIAL_NAME, MATERIAL_NUM) values (@order, @order, 'CP-001', '换热器', 1)", new { order });
            return order;
        }

        [Fact]
        public void PriceCalculation_TextAndSelectValuesReachTheItemsProcedureAndAreSaved_ARecalculationReplacesThem()
        {
            string line = OrderLine();
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string page = "FMS/OrderMaterialPrice.aspx?PID=" + line + "&ORDERID=" + line + "&MATERIALID=CP-001&MATERIALNAME=x";
            Assert.Contains("name=\"ZL\"", admin.Get(page).Content.ReadAsStringAsync().Result);
            foreach (string[] weightAndCost in new[] { new[] { "100", "2000.00" }, new[] { "10", "200.00" } })
            {
                var fields = new { hdnJson = "{\"ZL\":\"" + weightAndCost[0] + "\",\"CZ\":\"304\"}", hdnPID = line, hdnOrder = line, hdnMaterial = "CP-001", hdnMaterialName = "换热器" };
                Assert.Contains("startTask", (string)admin.DirectMethod(page, "CalculatePrice", new object[0], fields)["script"]);
                for (int i = 0; i < 50 && !((string)admin.DirectEvent(page, "TaskManager1.Update")["script"]).Contains("计算完成"); i++) System.Threading.Thread.Sleep(200);
                Assert.Equal(weightAndCost[1], (string)Rows(admin.DirectEvent(page, "sreResult.Read", fields)).Single(r => (string)r["PARA_NAME"] == "材料费")["PARA_VALUE"]);
            }

            // a run without the weight stops, and the polling ends instead of waiting on a stale step
            admin.DirectMethod(page, "CalculatePrice", new object[0], new { hdnJson = "{\"CZ\":\"304\"}", hdnPID = line, hdnOrder = line, hdnMaterial = "CP-001", hdnMaterialName = "换热器" });
            string progress = "";
            for (int i = 0; i < 50 && !progress.Contains("计算完成"); i++) { System.Threading.Thread.Sleep(200); progress = (string)admin.DirectEvent(page, "TaskManager1.Update")["script"]; }
            Assert.Contains("计算完成", progress);
        }

        [Fact]
        public void PriceEstimateOverview_AnEstimatedLineMovesToTheCompletedListShowsItsResultAndCancellingMovesItBack()
        {
            string line = OrderLine();
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            const string page = "FMS/OrderPrice.aspx?ID=FMS_ORDER_PRICE";
            var range = new { dfStart = "2026-01-01", dfEnd = DateTime.Now.ToString("yyyy-MM-dd") };
            Assert.Contains(line, Rows(admin.DirectEvent(page, "sreNeedEstimatePriceOrder.Read", range)).ToString());
            DbHelper.Execute("insert into FMS_PARA_VALUE (P_ID, ORDER_P_ID, PARA_P_ID, PARA_VALUE) values (@line, @line, 'CLF', '150')", new { line });
            Assert.DoesNotContain(line, Rows(admin.DirectEvent(page, "sreNeedEstimatePriceOrder.Read", range)).ToString());
            Assert.Contains(line, Rows(admin.DirectEvent(page, "sreCompleteEstimatePriceOrder.Read", range)).ToString());
            Assert.Contains("150", (string)admin.DirectMethod(page, "GetGrid", new object[] { new { id = line } })["result"]);
            Assert.Contains("撤销成功", SiteClient.Messages(admin.DirectMethod(page, "CancelEstimatePriceOrder", new object[] { line }, range)));
            Assert.Contains(line, Rows(admin.DirectEvent(page, "sreNeedEstimatePriceOrder.Read", range)).ToString());
        }

        [Fact]
        public void BomQuote_APricedBomLineIsListedWithItsAmountAndDeleted()
        {
            string line = OrderLine();
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string page = "FMS/OrderMaterialPriceDQG.aspx?PID=" + line + "&ORDERID=" + line + "&MATERIALID=CP-001&MATERIALNAME=x";
            Assert.Contains("GB_6_Q235(钢板)", admin.Get(page).Content.ReadAsStringAsync().Result);
            admin.DirectMethod(page, "Edit", new object[] { "GB_6_Q235", "PRICE_NUM", "", "12.5", new { P_ID = "B02", MATERIAL_NUM = "2", PRICE_NUM = "12.5" } });
            JToken quoted = Rows(admin.DirectEvent(page, "Store.Read")).Single();
            Assert.Equal(25.0, (double)quoted["DISTRIBUTE_NUM"]);
            Assert.Equal("6mm", (string)quoted["SPEC_DSCR"]);
            // Replacing the quoted material with its quantity field left empty keeps the quantity.
            string replace = "BOM/_2MaterialAttri.aspx?IsGuSuan=钢板&PID=B02&OrderPID=" + line;
            Assert.Contains("ReplaceMaterial('B02')", (string)admin.DirectEvent(replace, "btnQuery.Click", new { Spec1 = "8mm" })["script"]);
            Assert.Equal(2.0, Convert.ToDouble(DbHelper.Scalar("select MATERIAL_NUM from FMS_PARA_VALUE where PARA_P_ID='B02' and ORDER_P_ID=@line", new { line })));
            admin.DirectMethod(page, "Delete", new object[] { "[{\"P_ID\":\"B02\"}]" });
            Assert.Empty(Rows(admin.DirectEvent(page, "Store.Read")));
        }

        [Fact]
        public void PriceEstimateLookups_SpecsAndTexturesOfAComponentType()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string specs = Rows(admin.DirectEvent("FMS/PriceEstimate.aspx", "sreHeaterSpec.Read", null, new { Value = "加热棒" })).ToString();
            Assert.Contains("Φ10×1000", specs);
            Assert.Contains("Φ12×1500", specs);
            Assert.Equal("304", (string)Rows(admin.DirectEvent("FMS/PriceEstimate.aspx", "sreFlangeTexture.Read", null, new { Value = "法兰" })).Single()["TEXTURE_DSCR"]);
        }
    }
}
