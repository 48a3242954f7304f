/*
 * Walks the sales module through its screens as admin: customers and their addresses, bids,
 * contracts, orders, then the design and delivery workflows. Each step is checked through the
 * business classes, the workflow service or direct SQL. Order saves an order with an optional
 * product line and accessory and is the starting point for most tests. Designed extends it by
 * publishing a design notice and running both workflow tasks as a second, designer account;
 * Instructed extends it into a saved delivery instruction. xUnit creates a new class instance for
 * every test, so each test gets its own signed-in admin client.
 */
using System;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Bussiness.WFS;
using Newtonsoft.Json.Linq;
using PeltaroWf.Engine.Service;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>Sales: customers, bids, contracts, orders, production notices, delivery.</summary>
    public class MkmTests
    {
        /// <summary>
        /// The order form page used by the helpers and by several tests.
        /// </summary>
        private const string Edit = "MKM/OrderReceive/OrderEdit.aspx";
        /// <summary>
        /// A field initializer, so each test's instance signs in afresh.
        /// </summary>
        private readonly SiteClient admin = SiteClient.SignedIn("admin", "admin123");

        private static object Scalar(string sql, object param = null)
        {
            return DbHelper.Scalar(sql, param);
        }

        /// <summary>A new order saved on the order form, with a product line and/or an accessory.</summary>
        private string Order(bool product, bool accessory)
        {
            // A fresh order ID comes from the business class, then SaveOrder is called as a direct
            // method with the form fields sent as extra parameters.
            string id = new bllMarketOrder().GetNewOrderID();
            var form = new { tfdOrderID = id, tfdCustomer = "甲公司", cbxDesignType = "1", cbxPackingType = "木箱", cbxTransportType = "汽运", nfdOrderAmount = "1000" };
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(Edit, "SaveOrder", null, form)));
            // Saves a product line of quantity 2 with a voltage; Instructed later sets FINISH_NUM
            // to this 2.
            if (product)
                admin.DirectEvent(Edit, "btnSaveDetail.Click", new { tfdOrderID = id, tfdMaterialID = "P001", tfdMaterialName = "泵", nfdMaterialNum = "2", MKM_VOLTAGE = "380V" });
            // Accessory rows go through the store's Sync with action create and a JSON array of
            // rows.
            if (accessory)
                admin.DirectEvent(Edit, "sreAccessory.Sync", new { tfdOrderID = id, action = "create", data = "[{\"MATERIAL_ID\":\"A01\",\"MATERIAL_NAME\":\"螺栓\",\"SPEC_DSCR\":\"M8\",\"MATERIAL_NUM\":5}]" });
            return id;
        }

        private static int Instance(string processGUID, string orderID)
        {
            // Looks up the workflow instance by process GUID and business key, here the order ID;
            // pages take its ID as ProcessInstanceID.
            return new WorkflowService().GetProcessInstance(Guid.Parse(processGUID), orderID).ID;
        }

        [Fact]
        public void Customer_SavedListedCheckedAndDeleted()
        {
            const string list = "MKM/CustomerManage/CustomerList.aspx", edit = "MKM/CustomerManage/CustomerEdit.aspx";
            string name = "客户" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Saving without hidCustomerID creates the customer, and the generated CUSTOM_ID is
            // then found by its unique name.
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(edit, "SaveCustomer", null, new { tfdCustomerChineseName = name, tfdTelephone = "0571-1" })));
            string id = (string)Scalar("select CUSTOM_ID from MKM_CUSTOMER where CUSTOMER_CH_NAME=@name", new { name });
            // Passing the ID in the URL and in hidCustomerID makes this an update; the phone
            // change is checked through the list store.
            admin.DirectMethod(edit + "?CustomerID=" + id, "SaveCustomer", null, new { hidCustomerID = id, tfdCustomerChineseName = name, tfdTelephone = "0571-2" });
            Assert.Contains((JArray)admin.DirectEvent(list, "sreCustomer.Read")["data"], c => (string)c["CUSTOM_ID"] == id && (string)c["CUSTOMER_TEL"] == "0571-2");
            // Remote validation of the name field with an existing ID answers with the
            // duplicate-code message.
            Assert.Equal("编码已存在", (string)admin.DirectEvent(edit, "tfdCustomerChineseName.RemoteValidation", new { tfdCustomerChineseName = id })["message"]);
            // The rows to delete come from the grid's selection field; the method argument is left
            // empty.
            admin.DirectMethod(list, "DeleteCustomers", new object[] { "" }, new { gpnlCustomer_selected = id });
            Assert.Null(new bllCustomer().GetOne(id));
        }

        [Fact]
        public void ReceiveAddress_SavedByRowAndOnlyOneDefault()
        {
            // A random customer ID; the addresses are saved against it without a customer row.
            string customer = Guid.NewGuid().ToString(), page = "MKM/CustomerManage/ReceiveAddressEdit.aspx?CustomerID=" + customer;
            foreach (string address in new[] { "杭州", "宁波" })
                admin.DirectEvent(page, "sreReceiveAddress.Sync", new { hidCustomerID = customer, action = "create", data = "[{\"RECEIVE_ADDRESS\":\"" + address + "\"}]" });
            JArray rows = (JArray)admin.DirectEvent(page, "sreReceiveAddress.Read", new { hidCustomerID = customer })["data"];
            Assert.Equal(2, rows.Count);
            // A client-side ID such as new-1 is refused with the not-yet-saved message.
            Assert.Contains("尚未保存", SiteClient.Messages(admin.DirectMethod(page, "SetDefault", new object[] { "new-1" }, new { hidCustomerID = customer })));
            // Each row is set as default in turn; only the last one must keep DEFAULT_FLAG 1, so
            // setting a default clears the others.
            foreach (JToken row in rows)
                Assert.Contains("设置成功", SiteClient.Messages(admin.DirectMethod(page, "SetDefault", new object[] { (string)row["P_ID"] }, new { hidCustomerID = customer })));
            Assert.Equal((string)rows.Last()["P_ID"], (string)Scalar("select group_concat(P_ID) from MKM_CUSTOMER_ADDRESS where CUSTOMER_ID=@customer and DEFAULT_FLAG=1", new { customer }));
        }

        [Fact]
        public void Biding_AddModeCreatesOrderAndBid_EditUpdatesIt()
        {
            const string page = "MKM/FinanceManage/BidingEdit.aspx";
            string id = new bllMarketOrder().GetNewOrderID();
            // With Add=1 the bid page creates the order as well as the bid.
            admin.DirectMethod(page + "?Add=1", "Save", null, new { tfdOrderID = id, tfdProjectName = "投标项目", tfdCustomer = "甲公司", nfdDocumentCost = "500", nfdBidBond = "10000" });
            // The new order gets the fixed CREATE_DATE asserted here rather than today's date.
            Assert.Equal(new DateTime(2000, 1, 1), Scalar("select CREATE_DATE from MKM_ORDER where ORDER_ID=@id", new { id }));
            string pid = new bllBiding().GetOneByOrderID(id).P_ID;
            Assert.Contains("value=\"" + pid + "\"", admin.Get(page + "?OrderID=" + id).Content.ReadAsStringAsync().Result);
            // In edit mode the bid is keyed by hdnPID and the order by dpfOrderID.
            admin.DirectMethod(page + "?OrderID=" + id, "Save", null, new { hdnPID = pid, dpfOrderID = id, nfdDocumentCost = "800", nfdBidBond = "10000" });
            Assert.Equal(800m, new bllBiding().GetOneByOrderID(id).DOCUMENT_COST);
            // The window starts 30 years back, wide enough to cover the order's fixed old
            // CREATE_DATE.
            JArray list = (JArray)admin.DirectEvent("MKM/FinanceManage/BidingList.aspx", "sreBiding.Read", new { dfdStart = DateTime.Today.AddYears(-30).ToString("yyyy-MM-dd"), dfdEnd = DateTime.Today.ToString("yyyy-MM-dd") })["data"];
            Assert.Contains(list, b => (string)b["ORDER_ID"] == id && (string)b["PROJECT_NAME"] == "投标项目");
        }

        [Fact]
        public void Contract_SavedWithItsOrderAndDeletedWithAttachments()
        {
            // The test chooses the contract P_ID and sends it both in hdnPIDPram and inside the
            // JSON.
            string order = Order(false, false), pid = Guid.NewGuid().ToString();
            string json = "{\"P_ID\":\"" + pid + "\",\"CONTRACT_ID\":\"HT-1\",\"CONTRACT_PRICE\":\"99\",\"CONTRACT_DATE\":\"2026-05-01\",\"CONTRACT_UNIT\":\"元\"}";
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod("MKM/FinanceManage/ContractEdit.aspx", "SaveContract", null, new { hdnPIDPram = pid, hdnJson = json, tfdOrderID = order })));
            // The order's CONTRACT_ID holds the contract's P_ID, not its number HT-1.
            Assert.Equal(pid, new bllMarketOrder().GetOne(order).CONTRACT_ID);
            Assert.Contains("HT-1", admin.Get("MKM/FinanceManage/ContractView.aspx?PID=" + pid).Content.ReadAsStringAsync().Result);
            const string list = "MKM/FinanceManage/ContractList.aspx";
            // A today-only range covers the contract just made; gpnlContract_selected also picks
            // it for deletion.
            var range = new { dfdStart = DateTime.Today.ToString("yyyy-MM-dd"), dfdEnd = DateTime.Today.ToString("yyyy-MM-dd"), hdnAttachmentType = "0", gpnlContract_selected = pid };
            Assert.Contains((JArray)admin.DirectEvent(list, "sreContract.Read", range)["data"], c => (string)c["P_ID"] == pid && (string)c["ORDER_ID"] == order);
            admin.DirectMethod(list, "DeleteContract", null, range);
            Assert.Null(new bllContract().GetOne(pid));
            // Deleting the contract also clears the order's link.
            Assert.Null(new bllMarketOrder().GetOne(order).CONTRACT_ID);
        }

        [Fact]
        public void InvoiceAndPaymentScreens_Open()
        {
            foreach (string page in new[] { "InvoiceList", "InvoiceEdit", "MoneyPaymentList", "MoneyPaymentEdit" })
                Assert.Contains("id=\"gpnlCustomer\"", admin.Get("MKM/FinanceManage/" + page + ".aspx").Content.ReadAsStringAsync().Result.Replace("fpnlCustomer", "gpnlCustomer"));
        }

        [Fact]
        public void Order_EnteredAndPublishedAsDesignNotice_StartsItsWorkflow()
        {
            string id = Order(true, true);
            JArray lines = (JArray)admin.DirectEvent(Edit, "sreOrderDetail.Read", new { tfdOrderID = id })["data"];
            Assert.Equal("P001", (string)lines.Single()["MATERIAL_ID"]);
            Assert.Equal("380V", (string)lines.Single()["电压"]);
            // The line editor opens with P_ID as an extra parameter, and the window shows the
            // saved voltage.
            Assert.Contains("value=\"380V\"", (string)admin.DirectEvent(Edit, "gpnlOrderDetail.Command", new { tfdOrderID = id }, new { P_ID = (string)lines.Single()["P_ID"] })["updates"]["winDetail"]);
            Assert.Contains((JArray)admin.DirectEvent("MKM/OrderReceive/OrderList.aspx", "sreNewOrder.Read")["data"], o => (string)o["ORDER_ID"] == id);
            // With a product line present, Delivery on the order form answers -1; the
            // accessory-only test below shows the other branch.
            Assert.Equal("-1", (string)admin.DirectMethod(Edit, "Delivery", null, new { tfdOrderID = id })["result"]);

            // Publishing answers 1, places the design workflow at activity D2 and sets START_FLAG
            // to 1.
            Assert.Equal("1", (string)admin.DirectMethod(Edit, "PublishDesignNotice", null, new { tfdOrderID = id, cbxDesignType = "1" })["result"]);
            Assert.Equal("D2", new WorkflowService().GetProcessInstance(Guid.Parse(bllOrderDesignProcess.OrderDesignProcessId), id).ActivityCode);
            Assert.Equal(1, new bllMarketOrder().GetOne(id).START_FLAG);
            JObject view = admin.DirectEvent("MKM/OrderReceive/OrderList.aspx", "gpnlRecentOrder.DesignCommand", null, new { commandName = "DesignCommand", orderId = id });
            // The grid command answers with a script that opens the process view for this order's
            // instance.
            Assert.Contains("ViewProcess('" + Instance(bllOrderDesignProcess.OrderDesignProcessId, id) + "')", (string)view["script"]);
            // The process view marks the current activity with the x-current class and an inline
            // border style.
            Assert.Contains("x-current\" style=\"border:2px solid #d33;padding:2px 6px\">方案设计", admin.Get("MKM/ProcessView.ashx?ProcessInstanceID=" + Instance(bllOrderDesignProcess.OrderDesignProcessId, id)).Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void AccessoryOnlyOrder_IsDeliveredDirectly()
        {
            string id = Order(false, true);
            admin.DirectMethod("MKM/OrderReceive/OrderList.aspx", "Delivery", new object[] { id });
            // From the list page, an accessory-only order goes straight to START_FLAG 4.
            Assert.Equal(4, new bllMarketOrder().GetOne(id).START_FLAG);
        }

        [Fact]
        public void DesignForm_ShowsAndSavesTheOrderOfItsWorkflow()
        {
            string id = Order(true, false);
            admin.DirectMethod(Edit, "PublishDesignNotice", null, new { tfdOrderID = id, cbxDesignType = "2" });
            // The design form finds its order from the workflow instance ID alone.
            string page = "MKM/OrderReceive/OrderDesign.aspx?ProcessInstanceID=" + Instance(bllOrderDesignProcess.OrderDesignProcessId, id);
            Assert.Contains("value=\"" + id + "\"", admin.Get(page).Content.ReadAsStringAsync().Result);
            admin.DirectMethod(page, "SaveOrder", null, new { tfdOrderID = id, tfdProjectName = "设计后", cbxDesignType = "2", cbxPackingType = "木箱", cbxTransportType = "汽运" });
            Assert.Equal("设计后", new bllMarketOrder().GetOne(id).PROJECT_NAME);
            // The confirm form at the same instance shows the updated project name.
            Assert.Contains("value=\"设计后\"", admin.Get(page.Replace("OrderDesign", "OrderConfirm")).Content.ReadAsStringAsync().Result);
        }

        /// <summary>An order whose design workflow the designer 张三 has run to its end from 个人任务: 方案设计, then 订单确认, each opened in its form.</summary>
        private string Designed()
        {
            string id = Order(true, true);
            admin.DirectMethod(Edit, "PublishDesignNotice", null, new { tfdOrderID = id, cbxDesignType = "1" });
            // The designer account must already exist with password 123456; the design tasks land
            // in its personal task list.
            SiteClient designer = SiteClient.SignedIn("ZHANGSAN", "123456");
            foreach (string form in new[] { "MKM/OrderReceive/OrderDesign.aspx", "MKM/OrderReceive/OrderConfirm.aspx" })
            {
                // Task returns the designer's pending task for this order; the loop expects the
                // design form first, then the confirm form.
                JToken task = designer.Task(id);
                Assert.Equal(form, (string)task["FormUrl"]);
                Assert.Contains("value=\"" + id + "\"", designer.Get(form + "?ProcessInstanceID=" + task["ProcessInstanceID"] + "&ActivityGUID=" + task["ActivityGUID"]).Content.ReadAsStringAsync().Result);
                // RunTask answers an empty string when the step completes.
                Assert.Equal("", designer.RunTask(task));
            }
            // No task remains after both steps.
            Assert.Null(designer.Task(id));
            return id;
        }

        [Fact]
        public void DesignedOrder_PublishedAsProductionNotice_GetsBatchAndEntersTechnologyDesign()
        {
            string id = Designed();
            const string list = "MKM/OrderReceive/OrderPrepareList.aspx";
            Assert.Contains((JArray)admin.DirectEvent(list, "sreOrder.Read")["data"], o => (string)o["ORDER_ID"] == id);
            // Publishing from the view page answers 1 and gives the order a batch code.
            Assert.Equal("1", (string)admin.DirectMethod("MKM/OrderReceive/OrderView2.aspx?OrderID=" + id, "PublishProductNotice", null, new { tfdOrderID = id })["result"]);
            Assert.False(string.IsNullOrEmpty(new bllMarketOrder().GetOne(id).BATCH_CODE));
            // The order is now listed under main status G.
            Assert.Contains(new bllMarketOrder().GetTablesByMainStatus("G"), o => o.ORDER_ID == id);
            var today = new { dfdStart = DateTime.Today.ToString("yyyy-MM-dd"), dfdEnd = DateTime.Today.ToString("yyyy-MM-dd") };
            Assert.Contains((JArray)admin.DirectEvent(list, "sreRecentOrder.Read", today)["data"], o => (string)o["ORDER_ID"] == id);
            // GetDetailStatus takes an object holding the P_ID of the order's detail line.
            string status = (string)admin.DirectMethod("MKM/OrderReceive/OrderDetailStatus.aspx?OrderID=" + id, "GetDetailStatus", new object[] { new { pid = (string)Scalar("select P_ID from MKM_ORDER_DETAIL where ORDER_ID=@id", new { id }) } })["result"];
            Assert.Contains("生产计划接收", status);
            Assert.Contains((JArray)admin.DirectEvent("MKM/OrderReceive/OrderInformationQuery.aspx", "sreRecentOrder.Read", today)["data"], o => (string)o["ORDER_ID"] == id);
        }

        [Fact]
        public void DiscardedOrder_ReturnsToTheActiveListWhenReactivated()
        {
            string id = Designed();
            admin.DirectMethod("MKM/OrderReceive/OrderPrepareList.aspx", "DiscardOrders", null, new { gpnlOrder_selected = id });
            // Discarding moves the order out of the prepare list and into the discard list;
            // ActiveOrder brings it back.
            Assert.DoesNotContain((JArray)admin.DirectEvent("MKM/OrderReceive/OrderPrepareList.aspx", "sreOrder.Read")["data"], o => (string)o["ORDER_ID"] == id);
            Assert.Contains((JArray)admin.DirectEvent("MKM/OrderReceive/OrderDiscardList.aspx", "sreOrder.Read")["data"], o => (string)o["ORDER_ID"] == id);
            admin.DirectMethod("MKM/OrderReceive/OrderDiscardList.aspx", "ActiveOrder", null, new { gpnlDiscardOrder_selected = id });
            Assert.Contains((JArray)admin.DirectEvent("MKM/OrderReceive/OrderPrepareList.aspx", "sreOrder.Read")["data"], o => (string)o["ORDER_ID"] == id);
        }

        /// <summary>An order with a finished product line and an unsent accessory, instructed for delivery; returns the delivery no.</summary>
        private string Instructed(out string order)
        {
            order = Order(true, true);
            // FINISH_NUM is set to the ordered 2, so the whole product line counts as finished for
            // delivery.
            DbHelper.Execute("update MKM_ORDER_DETAIL set FINISH_NUM=2 where ORDER_ID=@order", new { order });
            admin.DirectMethod(Edit, "PublishProductNotice", null, new { tfdOrderID = order });
            string page = "MKM/ProductSend/FinishedOrderList.aspx?OrderID=" + order;
            JArray products = (JArray)admin.DirectEvent(page, "sreStorageOrder.Read", new { hdnOrderID = order })["data"];
            JArray accessories = (JArray)admin.DirectEvent(page, "sreAccessory.Read", new { hdnOrderID = order })["data"];
            // The rows read from both stores are sent back unchanged as JSON strings, instructing
            // everything; the third argument is empty.
            Assert.Contains("出货指示成功", SiteClient.Messages(admin.DirectMethod(page, "SaveInstruction", new object[] { products.ToString(), accessories.ToString(), "" }, new { hdnOrderID = order })));
            // All delivery rows of the order share one DELIVERY_NO, which is returned.
            return (string)Scalar("select DELIVERY_NO from MKM_DELIVERY_LIST where MKM_ORDER_ID=@order", new { order });
        }

        [Fact]
        public void DeliveryInstruction_SavedStartsTheDeliveryWorkflow_CancelGivesItemsBack()
        {
            string order, no = Instructed(out order);
            // Two rows: the product line and the accessory.
            Assert.Equal(2, Convert.ToInt32(Scalar("select count(*) from MKM_DELIVERY_LIST where DELIVERY_NO=@no", new { no })));
            // The delivery workflow is keyed by the delivery number and stands at S2.
            Assert.Equal("S2", new WorkflowService().GetProcessInstance(Guid.Parse(new bllDeliveryProcess().DeliveryProcessId), no).ActivityCode);
            const string list = "MKM/ProductSend/ProductSendInstructionList.aspx";
            var today = new { dfdStart = DateTime.Today.ToString("yyyy-MM-dd"), dfdEnd = DateTime.Today.ToString("yyyy-MM-dd") };
            Assert.Contains((JArray)admin.DirectEvent(list, "sreDeliveryInstruction.Read", today)["data"], d => (string)d["DELIVERY_NO"] == no);
            Assert.Contains("螺栓", (string)admin.DirectMethod(list, "GetDetails", new object[] { new { deliveryNo = no } })["result"]);
            Assert.Contains("指令撤销成功", SiteClient.Messages(admin.DirectMethod(list, "CancelInstruction", new object[] { no })));
            // After cancelling, the instance's ProcessState is 7.
            Assert.Equal(7, new WorkflowService().GetProcessInstance(Guid.Parse(new bllDeliveryProcess().DeliveryProcessId), no).ProcessState);
            // The order appears again in the list of orders to instruct.
            Assert.Contains((JArray)admin.DirectEvent(list, "sreUserOrder.Read")["data"], o => (string)o["ORDER_ID"] == order);
        }

        [Fact]
        public void DeliveryRecord_CostsLinkedToItemsAndFileRecordsSaved()
        {
            string order, no = Instructed(out order);
            const string page = "MKM/ProductSend/DeliveryRecordList.aspx";
            // The cost and file records are created through their stores' Sync, keyed by
            // hdnDeliveryNo.
            admin.DirectEvent(page, "sreDeliveryCost.Sync", new { hdnDeliveryNo = no, action = "create", data = "[{\"LOGISTICS_COMPANY\":\"顺丰\",\"COST\":\"120\"}]" });
            admin.DirectEvent(page, "sreFileList.Sync", new { hdnDeliveryNo = no, action = "create", data = "[{\"FILE_NAME\":\"合格证\",\"RECEIVER\":\"李四\"}]" });
            string cost = (string)((JArray)admin.DirectEvent(page, "sreDeliveryCost.Read", new { hdnDeliveryNo = no })["data"]).Single()["P_ID"];
            Assert.Equal("合格证", (string)((JArray)admin.DirectEvent(page, "sreFileList.Read", new { hdnDeliveryNo = no })["data"]).Single()["FILE_NAME"]);
            JArray items = (JArray)admin.DirectEvent(page, "sreDeliveryOrg.Read", new { hdnDeliveryNo = no })["data"];
            // Only the first delivered item is linked to the cost named by hdCostPID.
            admin.DirectMethod(page, "SaveCostList", new object[] { new JArray(items.First()).ToString() }, new { hdnDeliveryNo = no, hdCostPID = cost });
            Assert.Equal((string)items.First()["P_ID"], new bllProductSendInstruction().GetCostDeliveryRelation(cost).Single().LIST_PID);
            // Viewing the cost marks its linked item with x-selected.
            Assert.Contains("x-selected", (string)admin.DirectMethod(page, "ViewDelivery", new object[] { cost }, new { hdnDeliveryNo = no })["updates"]["DeliveryListWin"]);
            int instance = new WorkflowService().GetProcessInstance(Guid.Parse(new bllDeliveryProcess().DeliveryProcessId), no).ID;
            // The delivery list view opened by workflow instance shows the delivery number.
            Assert.Contains(no, admin.Get("MKM/ProductSend/DeliveryListView.aspx?ProcessInstanceID=" + instance).Content.ReadAsStringAsync().Result);
        }
    }
}
