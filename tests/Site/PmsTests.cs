using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using ALSAREL.Component.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>Purchasing: orders with approval, contract print, price inquiries, suppliers.</summary>
    public class PmsTests
    {
        private const string P2 = "40335a39-94b9-45a8-93c8-5190a9f61aa2";

        /// <summary>A fresh purchase demand of the given type (0 non-standard, 1 standard) in material category 100101 (钢板).</summary>
        private static string Demand(int type)
        {
            string id = "T" + Guid.NewGuid().ToString("N").Substring(0, 12);
            DbHelper.Execute("insert into PMS_DEMAND (DEMAND_ID, DEMAND_TYPE, BATCH_CODE, SORT_ID, MATERIAL_ID, MATERIAL_NAME, SPEC_DSCR, TEXTURE_DSCR, DEMAND_NUM, PLAN_ARRIVAL_DATE, CURRENCY, REMARK) "
                + "values (@id, @type, 'PCTEST', '100101', 'M-STEEL-01', '钢板', '10mm', 'Q235', 5, '2027-02-01', '人民币', '')", new { id, type });
            return id;
        }

        private static string Line(string demandId, string flag)
        {
            return JsonConvert.SerializeObject(new[] { new { DEMAND_ID = demandId, FLAG = flag, CURRENCY = "人民币", MATERIAL_ID = "M-STEEL-01", MATERIAL_NAME = "钢板",
                MATERIAL_PRICE = "4500", PLAN_ARRIVAL_DATE = "2027-02-01", REMARK = "", SEQ_NO = "1", SPEC_DSCR = "10mm", TEXTURE_DSCR = "Q235", MATERIAL_NUM = "5" } });
        }

        /// <summary>Opens a new order page and returns the order number it offers.</summary>
        private static string NewOrder(SiteClient user, string page)
        {
            string html = user.Get(page).Content.ReadAsStringAsync().Result;
            return Regex.Match(html, "name=\"txtOrderId\"[^>]*value=\"([^\"]+)\"").Groups[1].Value;
        }

        private static object Scalar(string sql, object param)
        {
            return DbHelper.Scalar(sql, param);
        }

        [Fact]
        public void NonStandardOrder_SaveListSubmitForApprovalPrintAndLock()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string demand = Demand(0);
            string orderId = NewOrder(admin, "PMS/PrcureOrderManageInfo.aspx?orderId=&orderType=0&isSubmit=NOSUBMIT");
            Assert.StartsWith("ELNETO", orderId);
            string page = "PMS/PrcureOrderManageInfo.aspx?orderId=&orderType=0&isSubmit=NOSUBMIT";
            var form = new { txtOrderId = orderId, sbxSupplier = "GYS001", cbxCurrency = "人民币", txtDiscount = "0", txtContractPrice = "22500" };
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(page, "SaveGridOrderAdd", new object[] { Line(demand, "true") }, form)));
            Assert.Equal("M-STEEL-01", Scalar("select d.MATERIAL_ID from PMS_ORDER_DETAIL d join PMS_ORDER_DEMAND_RELATION r on r.P_ID=d.P_ID where r.DEMAND_ID=@demand and d.ORDER_ID=@orderId", new { demand, orderId }));

            // 附件存到上传目录下所填的子目录
            string folder = "合同" + orderId;
            MultipartFormDataContent upload = new MultipartFormDataContent { { new StringContent("MultiUpload1.FileUpload"), "__DirectEvent" }, { new StringContent(folder), "txtFilePath" },
                { new StringContent("contract"), "MultiUpload1", "contract.txt" } };
            Assert.Contains("文件上传成功", new HttpClient(new HttpClientHandler { CookieContainer = admin.Cookies }) { BaseAddress = new Uri(SiteClient.Url) }.PostAsync(page, upload).Result.Content.ReadAsStringAsync().Result);
            string saved = Path.Combine(SiteClient.Root, "Upload", folder, "contract.txt");
            Assert.Equal("contract", File.ReadAllText(saved));
            Directory.Delete(Path.GetDirectoryName(saved), true);

            JObject drafts = admin.DirectEvent("PMS/PrcureOrderManage.aspx", "sreOrder.Read");
            Assert.Contains(orderId, drafts["data"].Select(r => (string)r["ORDER_ID"]));
            Assert.Contains("钢板", (string)admin.DirectMethod("PMS/PrcureOrderManage.aspx", "GetOrderDetail", new object[] { new { orderId } })["result"]);

            // 选择下一步审批人：选人页面列出流程定义中下一步的办理人，确定后交回“步骤GUID*工号*姓名”
            string chooser = "BOM/NextStepUsersSelect.aspx?ProcessGUID=14cf8fab-3b1e-49d2-9d42-634663f06d1f&ActivityGUID=40487e21-b156-4bc1-861a-89d64ea6b0fb";
            Assert.Contains("张三", admin.Get(chooser).Content.ReadAsStringAsync().Result);
            string picked = JsonConvert.SerializeObject(new[] { new { id = "1001#x", name = "张三", pId = P2 } });
            Assert.Contains(P2 + "*1001*张三", (string)admin.DirectEvent(chooser, "btnSelectUser.Click", new { tpnlUser_checked = "1001#x", tpnlUser_records = picked })["script"]);

            string edit = "PMS/PrcureOrderManageInfo.aspx?orderId=" + orderId + "&orderType=0&isSubmit=NOSUBMIT";
            Assert.Contains("已启动审批流程", SiteClient.Messages(admin.DirectMethod(edit, "Submit", new object[] { P2 + "*1001*张三" }, form)));
            Assert.Equal(1, Convert.ToInt32(Scalar("select STATUS from PMS_ORDER where ORDER_ID=@orderId", new { orderId })));
            Assert.Equal("1001", Scalar("select AssignedToUserID from vwWfActivityInstanceTasks where RecordGUID=@orderId and TaskState=1", new { orderId }));
            Assert.Contains("保存失败", SiteClient.Messages(admin.DirectMethod(edit, "SaveGridOrderAdd", new object[] { Line(demand, "true") }, form)));
            Assert.Matches("id=\"btnSubmit\"[^>]*disabled", admin.Get(edit).Content.ReadAsStringAsync().Result);

            string today = DateTime.Now.ToString("yyyy-MM-dd");
            JObject submitted = admin.DirectEvent("PMS/PrcureOrderManage.aspx", "sreOrderSubmit.Read", new { dfStart = today, dfEnd = today });
            Assert.Contains(orderId, submitted["data"].Select(r => (string)r["ORDER_ID"]));
            string contract = admin.Get("PMS/PmsContractReport.aspx?CONTRACT_ID=" + orderId).Content.ReadAsStringAsync().Result;
            Assert.Contains("采购合同", contract);
            Assert.Contains("华东钢材有限公司", contract);
        }

        [Fact]
        public void NonStandardOrder_DeleteDraftFreesItsDemand()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string demand = Demand(0);
            string page = "PMS/PrcureOrderManageInfo.aspx?orderId=&orderType=0&isSubmit=NOSUBMIT";
            string orderId = NewOrder(admin, page);
            admin.DirectMethod(page, "SaveGridOrderAdd", new object[] { Line(demand, "true") }, new { txtOrderId = orderId, sbxSupplier = "GYS001", cbxCurrency = "人民币" });
            admin.DirectEvent("PMS/PrcureOrderManage.aspx", "btnDelete.Click", null, new { Values = JsonConvert.SerializeObject(new[] { new { ORDER_ID = orderId } }) });
            Assert.Null(Scalar("select ORDER_ID from PMS_ORDER where ORDER_ID=@orderId", new { orderId }));
            Assert.Null(Scalar("select DEMAND_ID from PMS_ORDER_DEMAND_RELATION where DEMAND_ID=@demand", new { demand }));
        }

        [Fact]
        public void StandardOrder_SaveListAndSubmitToTheDefinedApprover()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string demand = Demand(1);
            string page = "PMS/PrcureOrderManageStandardDetail.aspx?orderId=&orderType=1&isSubmit=NOSUBMIT";
            string orderId = NewOrder(admin, page);
            var form = new { txtOrderId = orderId, sbxSupplier = "GYS001", cbxCurrency = "人民币" };
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(page, "SaveGridOrderAdd", new object[] { Line(demand, "true") }, form)));
            Assert.Contains(orderId, admin.DirectEvent("PMS/PrcureOrderManageStandard.aspx", "sreOrder.Read")["data"].Select(r => (string)r["ORDER_ID"]));
            string edit = "PMS/PrcureOrderManageStandardDetail.aspx?orderId=" + orderId + "&orderType=1&isSubmit=NOSUBMIT";
            Assert.Contains("已启动审批流程", SiteClient.Messages(admin.DirectMethod(edit, "Submit", null, form)));
            Assert.Equal(1, Convert.ToInt32(Scalar("select ORDER_TYPE from PMS_ORDER where ORDER_ID=@orderId and STATUS=1", new { orderId })));
            Assert.Equal("1001", Scalar("select AssignedToUserID from vwWfActivityInstanceTasks where RecordGUID=@orderId and TaskState=1", new { orderId }));
        }

        [Fact]
        public void PriceInquiry_CreateChooseDemandsPriceSubmitAndApproverAdjusts()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string note = Guid.NewGuid().ToString("N");
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent("PMS/PriceQueryManage.aspx", "btnSave.Click", new { dfDate = today, txtNote = note })));
            JToken inquiry = admin.DirectEvent("PMS/PriceQueryManage.aspx", "srePriceQuery.Read")["data"].Single(r => (string)r["NOTE"] == note);
            string id = (string)inquiry["P_ID"], name = (string)inquiry["DSCR"];

            string demand = Demand(0);
            string select = "PMS/PriceQueryManageDetailSelect.aspx?INQUIRY_ID=" + id + "&DSCR=" + Uri.EscapeDataString(name);
            admin.Get(select);
            Assert.Contains("GYS001", (string)admin.DirectMethod(select, "GetSupplierInfo", new object[] { new { demandId = demand } })["result"]);
            string rows = JsonConvert.SerializeObject(new[] { new { DEMAND_ID = demand, MATERIAL_ID = "M-STEEL-01", MATERIAL_NAME = "钢板", SOURCE_ID = "PCTEST", SPEC_DSCR = "10mm", TEXTURE_DSCR = "Q235", REMARK = "" } });
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(select, "AddPcureQuerySelect", new object[] { rows }, new { hidId = id, hidName = name })));

            string detail = "PMS/PriceQueryManageDetail.aspx?P_Id=" + id + "&isSubmit=0&inquiryName=" + Uri.EscapeDataString(name);
            JToken line = admin.DirectEvent(detail, "srePriceQuery.Read", new { hidId = id })["data"].Single();
            line["SUPPLIER_ID"] = "GYS001";
            line["PRICE"] = "4400";
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(detail, "gpPriceQuerySave", new object[] { new JArray(line).ToString() }, new { hidId = id, txtPriceQueryName = name })));
            Assert.Equal(4400m, Convert.ToDecimal(Scalar("select PRICE from PMS_INQUIRY_RECORD_DETAIL_1 where INQUIRY_ID=@id", new { id })));
            Assert.Contains("已启动审批流程", SiteClient.Messages(admin.DirectMethod(detail, "Submit", null, new { hidId = id, txtPriceQueryName = name })));
            Assert.Contains(id, admin.DirectEvent("PMS/PriceQueryManage.aspx", "srePriceQuerySubmit.Read", new { dfStart = today, dfEnd = today })["data"].Select(r => (string)r["P_ID"]));

            // 审批人在个人任务中找到任务，任务表单按流程实例打开询价单并调整报价
            SiteClient approver = SiteClient.SignedIn("ZHANGSAN", "123456");
            Assert.Contains(id, approver.Get(SiteClient.PersonalTask).Content.ReadAsStringAsync().Result);
            JToken task = approver.Task(id);
            Assert.Equal("询价审批", (string)task["ActivityName"]);
            string check = task["FormUrl"] + "?ProcessInstanceID=" + task["ProcessInstanceID"] + "&ActivityGUID=" + task["ActivityGUID"];
            Assert.Equal("PMS/PriceQueryCheck.aspx", (string)task["FormUrl"]);
            Assert.Contains(name, approver.Get(check).Content.ReadAsStringAsync().Result);
            line = approver.DirectEvent(check, "srePriceQuery.Read", new { hidInquiryId = id })["data"].Single();
            line["PRICE"] = "4300";
            Assert.Contains("修改保存成功", SiteClient.Messages(approver.DirectMethod(check, "gpPriceQuerySave", new object[] { new JArray(line).ToString() }, new { hidInquiryId = id, txtPriceQueryName = name })));
            Assert.Equal(4300m, Convert.ToDecimal(Scalar("select PRICE from PMS_INQUIRY_RECORD_DETAIL_1 where INQUIRY_ID=@id", new { id })));
            Assert.Contains("采购询价", admin.Get("PMS/PriceQueryShow.aspx").Content.ReadAsStringAsync().Result);

            // 退回：询价单回到提交人（没有表单的步骤），提交人再提交；审批人提交后流程结束
            Assert.Equal("", approver.RunTask(task, true));
            Assert.Null(approver.Task(id));
            JToken back = admin.Task(id);
            Assert.Equal("提交询价单", (string)back["ActivityName"]);
            Assert.Equal(JTokenType.Null, back["FormUrl"].Type);
            Assert.Equal("", admin.RunTask(back));
            Assert.Equal("", approver.RunTask(approver.Task(id)));
            Assert.Equal(4, Convert.ToInt32(Scalar("select ProcessState from WfProcessInstance where RecordGUID=@id", new { id })));
            Assert.NotEqual("", approver.RunTask(task));
        }

        [Fact]
        public void PriceInquiry_DetailPagesAddSelectedDemandsDeleteLinesAndDeleteInquiry()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string id = Guid.NewGuid().ToString();
            DbHelper.Execute("insert into PMS_INQUIRY_RECORD (P_ID, DSCR, INQUIRY_DATE, STATUS) values (@id, 'T', curdate(), 0)", new { id });
            string rows = JsonConvert.SerializeObject(new[] { new { MATERIAL_ID = "M-STEEL-01", MATERIAL_NAME = "钢板", SPEC_DSCR = "10mm", TEXTURE_DSCR = "Q235", REMARK = "" } });
            foreach (string page in new[] { "PriceQueryManageDetail", "PriceQueryManageDetailElneto" })
            {
                string url = "PMS/" + page + ".aspx?P_Id=" + id + "&isSubmit=0&inquiryName=T";
                Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(url, "AddPcureQuerySelect", new object[] { rows }, new { hidId = id, txtPriceQueryName = "T" })));
            }
            JArray lines = (JArray)admin.DirectEvent("PMS/PriceQueryManageDetailElneto.aspx?P_Id=" + id + "&isSubmit=0&inquiryName=T", "srePriceQuery.Read", new { hidId = id })["data"];
            Assert.Equal(2, lines.Count);
            admin.DirectMethod("PMS/PriceQueryManageDetail.aspx?P_Id=" + id + "&isSubmit=0&inquiryName=T", "DeletePriceQueryDetail", new object[] { (string)lines[0]["P_ID"] }, new { hidId = id });
            Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from PMS_INQUIRY_RECORD_DETAIL_1 where INQUIRY_ID=@id", new { id })));
            Assert.Contains("删除成功", SiteClient.Messages(admin.DirectMethod("PMS/PriceQueryManage.aspx", "Delete", null, new { gpPriceQuery_selected = id })));
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from PMS_INQUIRY_RECORD_DETAIL_1 where INQUIRY_ID=@id", new { id })));
        }

        [Fact]
        public void Suppliers_AddWithCategoriesEditMaterialsUnderUpperCaseCodeAndDelete()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string code = "t" + Guid.NewGuid().ToString("N").Substring(0, 8);
            const string page = "PMS/SupplierManage.aspx";
            admin.Get(page);
            admin.DirectMethod(page, "SupplierAdd", null);
            string sorts = JsonConvert.SerializeObject(new[] { new { SORT_ID = "100101", SORT_SELECT = "true" }, new { SORT_ID = "100102", SORT_SELECT = "false" } });
            var form = new { txtSupplierId = code, txtSupplierName = "测试供应商" };
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(page, "gpSupplierAddSaveNew", new object[] { sorts }, form)));
            Assert.Contains("编码已存在", SiteClient.Messages(admin.DirectMethod(page, "gpSupplierAddSaveNew", new object[] { sorts }, form)));
            // A telephone longer than its column is refused by the database, and the page says so.
            var tooLong = new { txtSupplierId = code + "x", txtSupplierName = "测试供应商", txtTelphone = new string('1', 60) };
            Assert.Contains("保存失败", SiteClient.Messages(admin.DirectMethod(page, "gpSupplierAddSaveNew", new object[] { sorts }, tooLong)));
            Assert.Equal("[100101]", Scalar("select PRDCT_SORT from PMS_SUPPLIER where SUPPLIER_ID=@code", new { code = code.ToUpper() }));
            Assert.False((bool)admin.DirectEvent(page, "txtSupplierId.RemoteValidation", form)["valid"]);

            JToken row = admin.DirectEvent(page, "sreSupplier.Read")["data"].Single(r => (string)r["SUPPLIER_ID"] == code.ToUpper());
            admin.DirectEvent(page, "gpSupplier.Select", null, new { Values = new JArray(row).ToString() });
            Assert.Equal("true", (string)admin.DirectEvent(page, "strSupplierPrdctSort.Read", form)["data"].Single(r => (string)r["SORT_ID"] == "100101")["SORT_SELECT"]);
            string materials = JsonConvert.SerializeObject(new[] { new { P_ID = "", MATERIAL_ID = "M-STEEL-01", MATERIAL_NAME = "钢板", SPEC_DSCR = "10mm", TEXTURE_DSCR = "Q235", MIN_BUY = "1", PRICE = "4450", CURRENCY = "人民币" } });
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(page, "gpSupplierAddSave", new object[] { materials }, form)));
            Assert.Equal(code.ToUpper(), (string)Scalar("select SUPPLIER_ID from PMS_SUPPLIER_MATERIAL where SUPPLIER_ID=@code", new { code }));
            Assert.Equal("M-STEEL-01", (string)admin.DirectEvent(page, "sreSupplierPrdct.Read", new { txtSupplierId = code.ToUpper() })["data"].Single()["MATERIAL_ID"]);

            admin.DirectMethod(page, "DelSupplier", null, new { gpSupplier_selected = code.ToUpper() });
            Assert.Null(Scalar("select SUPPLIER_ID from PMS_SUPPLIER where SUPPLIER_ID=@code", new { code }));
            Assert.Null(Scalar("select SUPPLIER_ID from PMS_SUPPLIER_MATERIAL where SUPPLIER_ID=@code", new { code }));
        }
    }
}
