using System;
using System.Linq;
using ALSAREL.Component.Data;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>After-sales: tickets, cost items, spare-part materials, audit.</summary>
    public class PtmTests
    {
        private const string Manage = "PTM/AfterSalesManage.aspx";
        private readonly SiteClient admin = SiteClient.SignedIn("admin", "admin123");

        /// <summary>A ticket saved on the list page's form for the seeded order of batch B2026PTM; its id.</summary>
        private string Ticket(string problem)
        {
            var form = new { hidSaveType = "1", txtCUSTOMER = "乙公司", txtCONTACTOR = "李四", cbxBATCH_CODE = "B2026PTM", cbxBATCH_CODE_text = "B2026PTM",
                txtTaskValue = "0", cbxGuaranteeFlag = "1", cbxSatisfactionType = "4", DateHandleDate = "2026-12-14", txtProblemDscr = problem };
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(Manage, "btnSave.Click", form)));
            return (string)DbHelper.Scalar("select max(TASK_ID) from PTM_TASK where PROBLEM_DSCR=@problem", new { problem });
        }

        private static object Status(string id)
        {
            return DbHelper.Scalar("select TASK_STATUS from PTM_TASK where TASK_ID=@id", new { id });
        }

        [Fact]
        public void Ticket_CreatedFromOrderPickers()
        {
            const string page = "PTM/CreateAfterSales.aspx";
            Assert.Contains("cbxMKM_ORDER", admin.Get(page).Content.ReadAsStringAsync().Result);
            Assert.Contains((JArray)admin.DirectEvent(page, "Store1.Read", new { cbxMKM_ORDER = "乙公司" })["data"], o => (string)o["ORDER_ID"] == "XS2026PTM01");
            Assert.Contains((JArray)admin.DirectEvent(page, "LoadOrderBill.Read", new { cbxBATCH_CODE = "B2026PTM", cbxBATCH_CODE_text = "B2026PTM" })["data"], p => (string)p["MATERIAL_ID"] == "CP-001");
            string problem = Guid.NewGuid().ToString();
            var form = new { cbxMKM_ORDER = "乙公司", cbxMKM_ORDER_text = "乙公司", ComboBox1 = "XS2026PTM01", ComboBox1_text = "XS2026PTM01", cbxCONTACTOR_text = "李四",
                cbxBATCH_CODE = "B2026PTM", cbxBATCH_CODE_text = "B2026PTM", cbxProductOrder = "CP-001", cbxProductOrder_text = "换热器", cbxGuaranteeFlag = "0",
                cbxSatisfactionType = "4", DateHandleDate = "2026-12-14", txtProblemDscr = problem, cbxHandleMethod = "2" };
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(page, "btnSave.Click", form)));
            Assert.Equal("CP-001", DbHelper.Scalar("select MATERIAL_ID from PTM_TASK where PROBLEM_DSCR=@problem and ORDER_ID='XS2026PTM01'", new { problem }));
            // The edit form shows the handle method saved and keeps the one picked.
            string id = (string)DbHelper.Scalar("select TASK_ID from PTM_TASK where PROBLEM_DSCR=@problem", new { problem }), edit = "PTM/Manage/EditAfterSales.aspx?TaskId=" + id;
            Assert.Contains("value=\"2\" selected", admin.Get(edit).Content.ReadAsStringAsync().Result);
            var edited = new { txtTaskId = id, cbxMKM_ORDER_text = "乙公司", ComboBox1 = "XS2026PTM01", ComboBox1_text = "XS2026PTM01", cbxBATCH_CODE_text = "B2026PTM", cbxProductOrder = "CP-001",
                cbxProductOrder_text = "换热器", cbxGuaranteeFlag = "0", cbxSatisfactionType = "4", DateHandleDate = "2026-12-14", txtProblemDscr = problem, cbxHandleMethod = "3" };
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(edit, "btnSave.Click", edited)));
            Assert.Equal("3", DbHelper.Scalar("select HANDLE_METHOD from PTM_TASK where TASK_ID=@id", new { id }));
        }

        [Fact]
        public void Ticket_EditedCostedRepairRequestedAndDeleted()
        {
            string id = Ticket(Guid.NewGuid().ToString());
            Assert.Contains((JArray)admin.DirectEvent(Manage, "AfterSaledStore.Read")["data"], t => (string)t["TASK_ID"] == id);
            Assert.Contains("doEdit()", admin.Get(Manage + "?ID=PTM_TASK").Content.ReadAsStringAsync().Result);
            JObject edit = (JObject)admin.DirectMethod(Manage, "show", new object[] { "[{\"TASK_ID\":\"" + id + "\"}]" }, new { cbxBATCH_CODE = "" })["updates"];
            Assert.Contains(edit.Properties(), u => ((string)u.Value).Contains("value=\"B2026PTM\" selected"));
            admin.DirectEvent(Manage, "btnSave.Click", new { hidSaveType = "2", txtTaskId = id, txtCUSTOMER = "乙公司", txtCONTACTOR = "王五", cbxBATCH_CODE_text = "B2026PTM",
                cbxBATCH_CODE = "B2026PTM", txtTaskValue = "3", cbxGuaranteeFlag = "1", cbxSatisfactionType = "2", DateHandleDate = "2026-12-14", cbxHandleMethod = "1" });
            Assert.Equal("王五1", DbHelper.Scalar("select concat(CUSTOM_CONTACTOR, HANDLE_METHOD) from PTM_TASK where TASK_ID=@id", new { id }));
            admin.DirectEvent(Manage, "btnSaveCost.Click", new { hidTask_ID = id, item_id = "PTM_COST_TRAVEL", cost_num = "300", cost_person = "王五", start_date = "2026-12-01", end_date = "2026-12-03" });
            Assert.Contains((JArray)admin.DirectEvent(Manage, "StoreSaleCost.Read", new { hidTask_ID = id })["data"], c => (string)c["ITEM_NAME"] == "差旅费" && (int)c["COST_NUM"] == 300);
            Assert.Contains("提交成功", SiteClient.Messages(admin.DirectMethod(Manage, "RepairRequest", new object[] { id, "" })));
            Assert.Equal(1, Convert.ToInt32(Status(id)));
            Assert.NotNull(DbHelper.Scalar("select ID from WfProcessInstance where RecordGUID=@id and ProcessGUID='3c5e1f0a-8b2d-4e6f-9a71-2d4b6c8e0f13'", new { id }));
            admin.DirectMethod(Manage, "DeleteLine", new object[] { "[{\"TASK_ID\":\"" + id + "\"}]" });
            Assert.Null(Status(id));
        }

        [Fact]
        public void TicketIds_DoNotCollideAfterADelete()
        {
            string first = Ticket(Guid.NewGuid().ToString()), second = Ticket(Guid.NewGuid().ToString());
            admin.DirectMethod(Manage, "DeleteLine", new object[] { "[{\"TASK_ID\":\"" + first + "\"}]" });
            string third = Ticket(Guid.NewGuid().ToString());
            Assert.NotEqual(second, third);
            Assert.StartsWith("HYPTM" + DateTime.Now.ToString("yyyyMMdd"), third);
        }

        [Fact]
        public void CostItem_AddedEditedListedAndDeleted()
        {
            const string list = "PTM/CostItems/CostItemsManage.aspx";
            string code = Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.Contains("添加成功", SiteClient.Messages(admin.DirectEvent(list, "Save.Click", new { txtItemId = code, txtParentItemId = "0", txtItemName = "运费", txtSeq = "9" })));
            string id = (string)DbHelper.Scalar("select P_ID from PTM_COST_ITEM where ITEM_ID=@code", new { code });
            string edit = "PTM/CostItems/EditCostItems.aspx?P_ID=" + id;
            Assert.Contains(code, admin.Get(edit).Content.ReadAsStringAsync().Result);
            admin.DirectEvent(edit, "Save.Click", new { txtPID = id, txtParentItem = "0", txtItemID = code, txtItemName = "邮费", txtSEQ = "9" });
            Assert.Contains((JArray)admin.DirectEvent(list, "storeLoadCostItme.Read")["data"], c => (string)c["P_ID"] == id && (string)c["ITEM_NAME"] == "邮费");
            Assert.Contains("删除成功", SiteClient.Messages(admin.DirectMethod(list, "DelCostItem", new object[] { "\"" + id + "\"" })));
            Assert.Null(DbHelper.Scalar("select P_ID from PTM_COST_ITEM where P_ID=@id", new { id }));
        }

        [Fact]
        public void SpareParts_AddedFromStockAndBomConfirmedAndSubmitted()
        {
            string id = Ticket(Guid.NewGuid().ToString());
            admin.DirectMethod(Manage, "RepairRequest", new object[] { id, "" });
            string add = "PTM/CostMaterial/AddCostMaterial.aspx?TASK_ID=" + id, list = "PTM/CostMaterial/CostMaterialPage.aspx";
            Assert.Contains((JArray)admin.DirectEvent(add, "Store.Read", new { hidTask_ID = id })["data"], m => (string)m["MATERIAL_ID"] == "PTM-SEAL");
            string stock = "[{\"MATERIAL_ID\":\"GB_6_Q235\",\"MATERIAL_NAME\":\"钢板\",\"SPEC_DSCR\":\"6mm\",\"TEXTURE_DSCR\":\"Q235B\",\"MATERIAL_NUMS\":\"3\",\"MATERIAL_PRICE\":\"5.5\"}]";
            string bom = "[{\"MATERIAL_ID\":\"PTM-SEAL\",\"MATERIAL_NAME\":\"密封圈\",\"SPEC_DSCR\":\"DN800\",\"TEXTURE_DSCR\":null,\"MATERIAL_NUMS\":\"2\",\"MATERIAL_PRICE\":\"1\"}]";
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(add, "AddPcureNeedMaterialSelect", new object[] { stock, bom }, new { hidTask_ID = id })));
            Assert.Contains((JArray)admin.DirectEvent(list, "stateStore.Read")["data"], t => (string)t["TASK_ID"] == id);
            Assert.Equal(5.5m, DbHelper.Scalar("select MATERIAL_PRICE from PTM_MATERIAL_BILL where TASK_ID=@id and MATERIAL_ID='GB_6_Q235'", new { id }));
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(add, "btnSave.Click", new { hidTask_ID = id, txtMATERIAL_ID = "PTM-BOLT", txtMATERIAL_NAME = "螺栓", txtMATERIAL_NUM = "4", txtMATERIAL_PRICE = "0.75" })));
            Assert.Equal(0.75m, DbHelper.Scalar("select MATERIAL_PRICE from PTM_MATERIAL_BILL where TASK_ID=@id and MATERIAL_ID='PTM-BOLT'", new { id }));
            string seal = (string)DbHelper.Scalar("select P_ID from PTM_MATERIAL_BILL where TASK_ID=@id and MATERIAL_ID='PTM-SEAL'", new { id });
            string edit = "PTM/CostMaterial/EditCostMaterial.aspx?TaskId=" + id + "&P_ID=" + seal;
            admin.DirectEvent(edit, "btnSave.Click", new { hidTask_ID = id, hidP_ID = seal, txtMATERIAL_ID = "PTM-SEAL", txtMATERIAL_NAME = "密封圈", txtMATERIAL_NUM = "6", txtMATERIAL_PRICE = "1.5",
                hidCREATE_USER = "admin", hidCREATE_DATE = "2026-12-14 08:00:00" });
            Assert.Equal(1.5m, DbHelper.Scalar("select MATERIAL_PRICE from PTM_MATERIAL_BILL where P_ID=@seal", new { seal }));
            int instance = Convert.ToInt32(DbHelper.Scalar("select max(ID) from WfProcessInstance where RecordGUID=@id", new { id }));
            string form = "PTM/CostMaterial/PTMMATERIAL.aspx?ProcessInstanceID=" + instance + "&ActivityGUID=fb490b68-01be-465a-b9fb-f8f46fd884f1";
            JArray rows = (JArray)admin.DirectEvent(form, "storeMaterial.Read", new { hidtaskid = id })["data"];
            Assert.Equal(6, (double)rows.Single(r => (string)r["MATERIAL_ID"] == "PTM-SEAL")["PURCHASE_NUM"]);
            string posted = new JArray(rows.Select(r => new JObject { ["P_ID"] = r["P_ID"], ["INVENTORY_STATUS"] = r["INVENTORY_STATUS"], ["PURCHASE_NUM"] = r["PURCHASE_NUM"].ToString(), ["REMARK2"] = "2026-12-31" })).ToString();
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(form, "SaveOrderBill", new object[] { posted }, new { hidtaskid = id })));
            Assert.Equal(6.0, DbHelper.Scalar("select PURCHASE_NUM from PTM_MATERIAL_BILL where P_ID=@seal and INVENTORY_STATUS='0' and BILL_CONFIRM_FLAG=1", new { seal }));
            Assert.Contains("提交成功", SiteClient.Messages(admin.DirectMethod(list, "RepairRequest", new object[] { id })));
            Assert.Equal(2, Convert.ToInt32(Status(id)));
            Assert.DoesNotContain((JArray)admin.DirectEvent(list, "stateStore.Read")["data"], t => (string)t["TASK_ID"] == id);
        }

        [Fact]
        public void ReleasedTicket_LeavesTheAuditListAndStartsTheAfterSaleWorkflow()
        {
            const string list = "PTM/SearchMaterial/SearchMaterialPage.aspx";
            string id = Ticket(Guid.NewGuid().ToString());
            admin.DirectMethod(Manage, "RepairRequest", new object[] { id, "" });
            admin.DirectMethod("PTM/CostMaterial/CostMaterialPage.aspx", "RepairRequest", new object[] { id });
            Assert.Contains((JArray)admin.DirectEvent(list, "stateStore.Read")["data"], t => (string)t["TASK_ID"] == id);
            Assert.Contains("提交成功", SiteClient.Messages(admin.DirectMethod(list, "RepairRequest", new object[] { id })));
            Assert.Equal(3, Convert.ToInt32(Status(id)));
            Assert.DoesNotContain((JArray)admin.DirectEvent(list, "stateStore.Read")["data"], t => (string)t["TASK_ID"] == id);
            int instance = Convert.ToInt32(DbHelper.Scalar("select ID from WfProcessInstance where RecordGUID=@id and ProcessGUID='7d2a9c4e-1f3b-4a5d-8e6f-0b1c2d3e4f51'", new { id }));
            string audit = "PTM/SearchMaterial/AuditPostPage.aspx?ProcessInstanceID=" + instance;
            Assert.Contains(id, admin.Get(audit).Content.ReadAsStringAsync().Result);
            Assert.Contains("提交成功", SiteClient.Messages(admin.DirectMethod(audit, "RepairRequest", new object[] { id }, new { hidTask_id = id })));
            Assert.Equal(2, Convert.ToInt32(Status(id)));
        }
    }
}
