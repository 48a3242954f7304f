using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using ALSAREL.Component.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>EAMS maintenance: repairs, lubrication, maintenance plans, seals, special-maintenance units and reports.</summary>
    public class EamsMaintenanceTests
    {
        private const string Maintenance = "EAMS/Maintenance/";

        private static string New()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        private static object Value(string sql, object param = null)
        {
            return DbHelper.Scalar(sql, param);
        }

        /// <summary>A department of its own with one device; both are removed by the returned action.</summary>
        private static Action Device(string dept, string device)
        {
            DbHelper.Execute("insert into WELVALIA_ORGANIZATION (ORGANIZATION_ID, PARENT_ID, ORGANIZATION_NAME, SEQ, ENABLE) values (@dept, '100000', concat('部门', @dept), 99, 1)", new { dept });
            DbHelper.Execute("insert into EAM_DEVICE_INFO (P_ID, DEVICE_NO, DEVICE_NAME, DEPT_ID) values (@device, @device, '测试设备', @dept)", new { dept, device });
            return () => DbHelper.Execute("delete from EAM_DEVICE_INFO where P_ID=@device; delete from WELVALIA_ORGANIZATION where ORGANIZATION_ID=@dept", new { dept, device });
        }

        [Fact]
        public void Lubricants_AreAddedEditedAndDeleted()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string id = "OIL" + New();
            var oil = new { txtOIL_ID = id, txtOIL_NAME = "液压油", cbxOIL_TYPE = "2", txtOIL_USEWAY = "0", datePRODUCTION_DATE = "2026-01-05", numOIL_PRICE = "35.5" };
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(Maintenance + "LubricationManageAddPage.aspx", "btnLubricateAddSave.Click", oil)));
            var edited = new { txtOIL_ID = id, txtOIL_NAME = "液压油46号", cbxOIL_TYPE = "2", txtOIL_USEWAY = "1", datePRODUCTION_DATE = "2026-01-05", numOIL_PRICE = "36", txtCREATE_USER = "admin", txtCREATE_DATE = "2026-01-06 08:00:00", txtSEQ = "1" };
            Assert.Contains("修改成功", SiteClient.Messages(admin.DirectEvent(Maintenance + "LubricationManageEditPage.aspx?OIL_ID=" + id, "btnLubricateEditSave.Click", edited)));
            Assert.Equal("液压油46号", Value("select OIL_NAME from EAM_OIL where OIL_ID=@id", new { id }));
            admin.DirectMethod(Maintenance + "LubricationManagement.aspx", "Delete", new object[] { JsonConvert.SerializeObject(new[] { new { OIL_ID = id } }) });
            Assert.Null(Value("select OIL_ID from EAM_OIL where OIL_ID=@id", new { id }));
        }

        [Fact]
        public void Lubrication_PointIsDueWhenItsCycleLessTheAdvanceHasPassedSinceTheLastRecord()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string dept = "D" + New(), device = "V" + New(), pointNo = "LP" + New();
            Action clear = Device(dept, device);
            try
            {
                var point = new { P_ID = "", POINT_NO = pointNo, POSITION = "主轴承", ADD_CYCLE = 24, ADD_ADVANCE_HOUR = 2, CHANGE_CYCLE = 720, CHANGE_ADVANCE_HOUR = 24, SEQ_NO = 1 };
                admin.DirectMethod(Maintenance + "LubricationPointEdit.aspx?DeviceID=" + device, "Save", new object[] { JsonConvert.SerializeObject(point) }, new { hdnDeviceID = device, ddfOilID = "", ddfManagePerson = "" });
                string pid = (string)Value("select P_ID from EAM_LUBRICATION_POINT where POINT_NO=@pointNo and DEVICE_ID=@device", new { pointNo, device });
                Func<JObject> alerts = () => (JObject)admin.DirectEvent(Maintenance + "LubricationRecords.aspx", "sreLubricationPoint.Read", new { hdnDeviceID = device })["data"].Single();
                Assert.Equal(0, (int)alerts()["ADD_ALERT"]);

                // added oil 23 hours ago: due at 22 hours (24 less 2 in advance)
                DateTime added = DateTime.Now.AddHours(-23);
                admin.DirectMethod(Maintenance + "LubricationRecordEdit.aspx?PointID=" + pid, "Save", null,
                    new { hdnPointID = pid, cbxOperateType = "1", ddfActuralOilID = "L-46", nfdActualAmount = "0.5", dfdLubricationDate = added.ToString("yyyy-MM-dd"), tmdLubricationTime = added.ToString("HH:mm") });
                JObject due = alerts();
                Assert.Equal(1, (int)due["ADD_ALERT"]);
                Assert.Equal(0, (int)due["CHANGE_ALERT"]);

                // oil added just now: no longer due
                admin.DirectMethod(Maintenance + "LubricationRecordEdit.aspx?PointID=" + pid, "Save", null,
                    new { hdnPointID = pid, cbxOperateType = "1", ddfActuralOilID = "L-46", nfdActualAmount = "0.5", dfdLubricationDate = DateTime.Now.ToString("yyyy-MM-dd"), tmdLubricationTime = DateTime.Now.ToString("HH:mm") });
                Assert.Equal(0, (int)alerts()["ADD_ALERT"]);
                Assert.Equal(2, admin.DirectEvent(Maintenance + "LubricationRecords.aspx", "sreRecord.Read",
                    new { hdnSelectedPointID = pid, cbxOperateType = "1", dfdStart = DateTime.Today.AddDays(-2).ToString("yyyy-MM-dd"), dfdEnd = DateTime.Today.ToString("yyyy-MM-dd") })["data"].Count());
                admin.DirectMethod(Maintenance + "LubricationPoints.aspx", "Delete", null, new { gpnLubricationPoint_selected = pid, hdnDeviceID = device });
                Assert.Null(Value("select POINT_ID from EAM_LUBRICATION_RECORD where POINT_ID=@pid", new { pid }));
            }
            finally
            {
                DbHelper.Execute("delete from EAM_LUBRICATION_POINT where DEVICE_ID=@device", new { device });
                clear();
            }
        }

        [Fact]
        public void DeviceRepair_CostLinesAddUpOnTheRepair()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string dept = "D" + New(), device = "V" + New(), page = Maintenance + "DeviceRepair.aspx";
            Action clear = Device(dept, device);
            try
            {
                admin.Post(page, new System.Collections.Generic.Dictionary<string, string> {
                    { "__DirectEvent", "btnSave.Click" }, { "hdnJson", JsonConvert.SerializeObject(new { REPAIR_ID = "", REPAIR_CONTENT = "更换皮带", REPAIR_START = "2026-12-10" }) },
                    { "wucChooseDevice$cbxDeviceId", "测试设备" }, { "wucChooseDevice$cbxDeviceId_text", device } });
                string repair = (string)Value("select REPAIR_ID from EAM_REPAIR_RECORD where DEVICE_ID=@device", new { device });
                admin.DirectEvent(page, "btnSaveCost.Click", new { hdnRepairId = repair, tfdCostName = "皮带", tfdCostNum = "120.5", tfdCostRemark = "" });
                admin.DirectEvent(page, "btnSaveCost.Click", new { hdnRepairId = repair, tfdCostName = "人工", tfdCostNum = "80", tfdCostRemark = "" });
                admin.DirectEvent(page, "btnSaveCost.Click", new { hdnRepairId = repair, tfdCostName = "待定", tfdCostNum = "", tfdCostRemark = "" });
                Assert.Equal(3L, Convert.ToInt64(Value("select count(*) from EAM_REPAIR_COST where REPAIR_ID=@repair", new { repair })));
                JObject row = (JObject)admin.DirectEvent(page, "sreDeviceRepair.Read", new { tpnlDept_selected = JsonConvert.SerializeObject(new { id = dept, ORGANIZATION_ID = dept }) })["data"].Single();
                Assert.Equal(200.5m, (decimal)row["COST_TOTAL"]);
                admin.DirectMethod(page, "DeleteRepair", new object[] { JsonConvert.SerializeObject(new[] { new { REPAIR_ID = repair } }) });
                Assert.Equal(0L, Convert.ToInt64(Value("select count(*) from EAM_REPAIR_COST where REPAIR_ID=@repair", new { repair })));
            }
            finally
            {
                clear();
            }
        }

        [Fact]
        public void Maintenance_CycleGivesThePlanDatesOfTheDevicesAPlanTakesAndTheRecordsList()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string dept = "D" + New(), device = "V" + New(), name = "保养" + New();
            Action clear = Device(dept, device);
            try
            {
                Assert.True((bool)admin.DirectMethod(Maintenance + "MaintenanceCycle.aspx", "SaveMaintanenceCycle",
                    new object[] { device, new { MAINTENANCE_CYCLE = "30", MAINTENANCE_DAYS = "2", LAST_START = "2026-11-01", LAST_END = "2026-11-02" } })["result"]);
                admin.DirectEvent(Maintenance + "MaintenancePlan.aspx", "btnSave.Click",
                    new { hdnJson = JsonConvert.SerializeObject(new { P_ID = "", PLAN_NAME = name, DEPT_ID = "", DEPT_NAME = "" }), hdnDepartment = dept, hdnDepartmentName = dept });
                string plan = (string)Value("select P_ID from EAM_MAINTENANCE_PLAN where PLAN_NAME=@name and DEPT_ID=@dept", new { name, dept });
                string detail = Maintenance + "MaintenancePlanDetail.aspx?PID=" + plan;
                JObject offered = (JObject)admin.DirectEvent(detail, "srePlanDetail.Read")["data"].Single();
                Assert.Equal(new DateTime(2026, 12, 2), (DateTime)offered["PLAN_START"]);
                Assert.Equal(new DateTime(2026, 12, 4), (DateTime)offered["PLAN_END"]);
                offered.Remove("FLAG");
                admin.DirectEvent(detail, "btnSave.Click", new { hdnJson = new JArray(offered).ToString() });
                Assert.Contains("class=\"x-selected\"", admin.Get(detail).Content.ReadAsStringAsync().Result);
                Assert.Contains(device, (string)admin.DirectMethod(Maintenance + "MaintenancePlan.aspx", "GetGrid", new object[] { new { id = plan } })["result"]);
                Assert.Equal(name, (string)admin.DirectEvent(Maintenance + "MaintenanceRecord.aspx", "sreMaintenanceRecord.Read", new { hdnDepartment = dept })["data"].Single()["PLAN_NAME"]);
                DbHelper.Execute("delete from EAM_MAINTENANCE_DETAIL where PLAN_ID=@plan; delete from EAM_MAINTENANCE_PLAN where P_ID=@plan", new { plan });
            }
            finally
            {
                DbHelper.Execute("delete from EAM_MAINTENANCE_CYCLE where P_ID=@device", new { device });
                clear();
            }
        }

        [Fact]
        public void Seals_DischargeKeepsItsCheckPersonAndStatisticsCountPerDepartment()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string dept = "D" + New(), device = "V" + New(), page = Maintenance + "SealUp.aspx";
            Action clear = Device(dept, device);
            try
            {
                admin.DirectEvent(page, "btnSaveSeal.Click", new { hdnDeviceID = device, tfdSealName = "封条A", cbxSealType = "1", tfdCreateTime = "2026-12-01" });
                admin.DirectEvent(page, "btnSaveSeal.Click", new { hdnDeviceID = device, tfdSealName = "封条B", cbxSealType = "1", tfdCreateTime = "2026-12-01" });
                admin.DirectEvent(page, "btnSaveSeal.Click", new { hdnDeviceID = device, tfdSealName = "阀", cbxSealType = "2", tfdCreateTime = "2026-12-01" });
                string seal = (string)Value("select SEAL_ID from EAM_SEALUP where DEVICE_PID=@device and SEAL_NAME='封条A'", new { device });
                Assert.Contains("value=\"封条A\"", (string)admin.DirectEvent(page, "btnEditSeal.Click", new { hdnDeviceID = device, gpnl_selected = seal })["updates"]["SealEditWin"]);
                var discharge = new { hdnDeviceID = device, hdSealID = seal, tfdSealIDDis = seal, tfdTimeDis = "2026-12-10", tfdNumDis = "1", tfdCheckPersonDis = "王工", tfdRecordTimeDis = "2026-12-10" };
                JObject saved = admin.DirectEvent(page, "btnSaveDischarge.Click", discharge);
                string id = (string)Value("select DISCHARGE_ID from EAM_SEALUP_DISCHARGE where SEAL_ID=@seal", new { seal });
                Assert.Contains("value=\"" + id + "\"", (string)saved["updates"]["DisChargeEditWin"]);
                admin.DirectEvent(page, "btnSaveDischarge.Click", discharge);
                Assert.Contains("value=\"王工\"", (string)admin.DirectEvent(page, "btnEditDisCharge.Click", new { hdnDeviceID = device, hdSealID = seal, gpnlDisCharge_selected = id })["updates"]["DisChargeEditWin"]);
                Assert.Equal(new[] { "王工", "王工" }, DbHelper.Query("select CHECK_PERSON from EAM_SEALUP_DISCHARGE where SEAL_ID=@seal", new { seal }).Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]));

                // two seals of which one discharged (twice in range, once before it; counted once), one valve never discharged
                DbHelper.Execute("insert into EAM_SEALUP_DISCHARGE (DISCHARGE_ID, SEAL_ID, TIME, DEVICE_PID) values (concat('0000', @seal), @seal, '2026-11-20', @device)", new { seal, device });
                JArray counts = (JArray)admin.DirectEvent(Maintenance + "SealUpCount.aspx", "Store.Read", new { hdnDepartment = dept, dfStart = "2026-12-01", dfEnd = "2026-12-31" })["data"];
                Assert.Equal(new[] { "1|2|1|0.5", "2|1|0|0" }, counts.Select(c => (string)c["SEAL_TYPE"] + "|" + (int)c["SEAL_NUM"] + "|" + (int)c["DISCHARGE_NUM"] + "|" + (decimal)c["Rate"]));
                admin.DirectMethod(page, "btnDeleteSeal_Event", new object[] { JsonConvert.SerializeObject(new[] { new { SEAL_ID = seal } }) });
                Assert.Null(Value("select SEAL_ID from EAM_SEALUP_DISCHARGE where SEAL_ID=@seal", new { seal }));
            }
            finally
            {
                DbHelper.Execute("delete from EAM_SEALUP_DISCHARGE where DEVICE_PID=@device; delete from EAM_SEALUP where DEVICE_PID=@device", new { device });
                clear();
            }
        }

        [Fact]
        public void SpecialMaintenance_UnitKeepsItsDepartmentIdWhenEditedAndItsLogIsKept()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string dept = "D" + New(), device = "V" + New(), unit = "JZ" + New(), zs = "6f1c2a3e-5b7d-4e8f-9a0b-1c2d3e4f5a01";
            Action clear = Device(dept, device);
            try
            {
                Assert.Contains("添加成功", SiteClient.Messages(admin.DirectEvent(Maintenance + "SpecialMaintenanceAdd.aspx?Department=" + dept, "btnSave.Click",
                    new { txtUnitID = unit, txtUnitName = "机组", cbxSubsidiaryUnit = dept, cbxPersonID = zs, cbxUnitState = "0", gplUnit_selected = device })));
                string edit = Maintenance + "SpecialMaintenanceEdit.aspx?UNIT_ID=" + unit + "&Department=" + dept;
                admin.DirectMethod(edit, "btnSave", new object[] { JsonConvert.SerializeObject(new[] { new { P_ID = device } }) },
                    new { txtUnitID = unit, txtUnitName = "机组改", cbxSubsidiaryUnit = dept, cbxPersonID = zs, cbxUnitState = "1", Department = dept });
                Assert.Equal(dept, Value("select SUBSIDIARY_UNIT from EAM_UNIT where UNIT_ID=@unit and UNIT_NAME='机组改'", new { unit }));
                Assert.Equal(1L, Convert.ToInt64(Value("select count(*) from EAM_UNIT_DEVICE where UNIT_ID=@unit", new { unit })));
                Assert.Contains("请选择机组负责人", SiteClient.Messages(admin.DirectMethod(edit, "btnSave", new object[] { JsonConvert.SerializeObject(new[] { new { P_ID = device } }) },
                    new { txtUnitID = unit, txtUnitName = "机组改", cbxSubsidiaryUnit = dept, cbxPersonID = "", cbxUnitState = "1", Department = dept })));
                Assert.Equal(1L, Convert.ToInt64(Value("select count(*) from EAM_UNIT_DEVICE where UNIT_ID=@unit", new { unit })));
                Assert.Contains("<option value=\"" + dept + "\" selected=\"selected\">", admin.Get(edit).Content.ReadAsStringAsync().Result);
                Assert.Equal(unit, (string)admin.DirectEvent(Maintenance + "SpecialMaintenance.aspx", "storeSpecialUnit.Read", new { hdnDepartment = dept })["data"].Single()["UNIT_ID"]);

                admin.DirectEvent(Maintenance + "SpecialMaintenanceAddRecord.aspx", "btnRecordSave.Click", new { cbxUNIT_NAME = unit, cbxRecordClass = "2", cbxIsHandle = "1", txtRecordContent = "异响", txtRecordHandle = "换轴承", txtRecordResult = "正常" });
                string record = (string)Value("select P_ID from EAM_UNIT_RECORD where UNIT_ID=@unit", new { unit });
                JObject shown = admin.DirectMethod(Maintenance + "SpecialMaintenanceRecord.aspx", "Show", new object[] { JsonConvert.SerializeObject(new[] { new { P_ID = record } }) });
                Assert.Contains("维修记录", shown["updates"].ToString());
                Assert.Contains("删除失败", SiteClient.Messages(admin.DirectMethod(Maintenance + "SpecialMaintenance.aspx", "Delete", new object[] { JsonConvert.SerializeObject(new[] { new { UNIT_ID = unit } }) })));
                admin.DirectMethod(Maintenance + "SpecialMaintenanceRecord.aspx", "Delete", new object[] { JsonConvert.SerializeObject(new[] { new { P_ID = record } }) });
                Assert.Contains("删除成功", SiteClient.Messages(admin.DirectMethod(Maintenance + "SpecialMaintenance.aspx", "Delete", new object[] { JsonConvert.SerializeObject(new[] { new { UNIT_ID = unit } }) })));
            }
            finally
            {
                DbHelper.Execute("delete from EAM_UNIT_RECORD where UNIT_ID=@unit; delete from EAM_UNIT_DEVICE where UNIT_ID=@unit; delete from EAM_UNIT where UNIT_ID=@unit", new { unit });
                clear();
            }
        }

        [Fact]
        public void SpecialMaintenanceReport_AttachmentsOfADepartmentAreListedDownloadedAndDeleted()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string dept = "D" + New(), page = Maintenance + "SpecialMaintenanceReport.aspx";
            MultipartFormDataContent upload = new MultipartFormDataContent();
            upload.Add(new ByteArrayContent(Encoding.UTF8.GetBytes("report " + dept)), "files", "report.txt");
            HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = admin.Cookies }) { BaseAddress = new Uri(SiteClient.Url) };
            Assert.True(http.PostAsync("DMS/AttachmentUploadHandler.aspx?type=1&objectId=" + dept, upload).Result.IsSuccessStatusCode);

            string file = (string)admin.DirectEvent(page, "sreAttachment.Read", new { hidObjectID = dept, hidType = "1", limit = "20", page = "1" })["data"].Single()["FILE_ID"];
            Assert.Equal("report " + dept, admin.Raw(page, new { __DirectEvent = "btnDownload.Click", gpnlAttachment_selected = file }).Content.ReadAsStringAsync().Result);
            admin.DirectEvent(page, "gpnlAttachment.Command", new { hidObjectID = dept, hidType = "1" }, new { fileID = file });
            Assert.Null(Value("select FILE_ID from DMS_ATTACHMENT where FILE_ID=@file", new { file }));
            Assert.True(admin.Get(Maintenance + "TestRecord.aspx").IsSuccessStatusCode);
        }
    }
}
