using System;
using System.Linq;
using ALSAREL.Component.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>EAMS inspection: departments, reminders, registers, plans and records.</summary>
    public class EamsCheckoutTests
    {
        private const string Checkout = "EAMS/Checkout/";

        private static string New()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        private static object Value(string sql, object param = null)
        {
            return DbHelper.Scalar(sql, param);
        }

        [Fact]
        public void InspectDept_AddEditInPopupDelete()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string name = "检验所" + New(), page = Checkout + "InspectDept.aspx?ID=EAMS_CHECKOUT_DEPT";
            JObject added = admin.DirectEvent(page, "Button1.Click", new { hidJson = JsonConvert.SerializeObject(new { DEPT_ID = "", DEPT_NAME = name, DEPT_DSCR = "d" }) });
            Assert.Contains("保存成功", SiteClient.Messages(added));
            string id = (string)Value("select DEPT_ID from EAM_INSPECT_DEPT where DEPT_NAME=@name", new { name });

            // the popup saves an edit in place: no second row
            admin.DirectMethod(Checkout + "InspectDeptEdit.aspx?InspectDeptId=" + id, "SaveInspectDept", null, new { tfdDeptId = id, tfdDeptName = name + "改", tfdDeptDscr = "e", tfdSeqNo = "7" });
            Assert.Equal(1L, Convert.ToInt64(Value("select count(*) from EAM_INSPECT_DEPT where DEPT_NAME like @p", new { p = name + "%" })));
            Assert.Equal(name + "改", Value("select DEPT_NAME from EAM_INSPECT_DEPT where DEPT_ID=@id", new { id }));

            admin.DirectMethod(page, "DeleteInspectDept", null, new { hidJson = JsonConvert.SerializeObject(new[] { new { DEPT_ID = id } }) });
            Assert.Null(Value("select DEPT_ID from EAM_INSPECT_DEPT where DEPT_ID=@id", new { id }));

            // the popup without a department adds one
            admin.DirectMethod(Checkout + "InspectDeptEdit.aspx", "SaveInspectDept", null, new { tfdDeptId = "", tfdDeptName = name, tfdDeptDscr = "f", tfdSeqNo = "" });
            Assert.Equal(1L, Convert.ToInt64(Value("select count(*) from EAM_INSPECT_DEPT where DEPT_NAME=@name", new { name })));
            DbHelper.Execute("delete from EAM_INSPECT_DEPT where DEPT_NAME=@name", new { name });
        }

        [Fact]
        public void InspectRemind_ListsOnlyDevicesDueWithinTheirWarningDaysAndExports()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string soon = "RS" + New(), later = "RL" + New();
            string sql = "insert into EAM_DEVICE_SPECIAL (P_ID, DEVICE_NO, DEVICE_NAME, NEXT_DATE, WARN_CYCLE) values (@no, @no, '储气罐', date_add(curdate(), interval @days day), 30)";
            DbHelper.Execute(sql, new { no = soon, days = 10 });
            DbHelper.Execute(sql, new { no = later, days = 60 });
            try
            {
                JObject read = admin.DirectEvent(Checkout + "InspectRemind.aspx", "srePlanSpecial.Read");
                string[] listed = read["data"].Select(r => (string)r["DEVICE_NO"]).ToArray();
                Assert.Contains(soon, listed);
                Assert.DoesNotContain(later, listed);

                var export = admin.Raw(Checkout + "InspectRemind.aspx", new { __DirectEvent = "srePlanSpecial.Submit", FormatType = "xls" });
                Assert.Equal("application/vnd.ms-excel", export.Content.Headers.ContentType.MediaType);
                Assert.Contains(soon, export.Content.ReadAsStringAsync().Result);
            }
            finally
            {
                DbHelper.Execute("delete from EAM_DEVICE_SPECIAL where P_ID in (@soon, @later)", new { soon, later });
            }
        }

        [Fact]
        public void SpecialEquipmentInspect_RecordingAPendingPlanClosesItAndMovesTheDeviceDates()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string no = "SE" + New(), detail = New(), record = New();
            DbHelper.Execute("insert into EAM_DEVICE_SPECIAL (P_ID, DEVICE_NO, DEVICE_NAME, INSPECTION_CYCLE) values (@no, @no, '行车', 12)", new { no });
            DbHelper.Execute("insert into EAM_INSPECT_PLAN_DETAIL (P_ID, SORT_ID, DEVICE_ID, DEVICE_NAME, NEXT_DATE, STATUS) values (@detail, '1', @no, '行车', '2026-03-10', 0)", new { detail, no });
            try
            {
                string page = Checkout + "SpecialEquipmentInspect.aspx";
                Assert.Contains(admin.DirectEvent(page, "sreUnPlanSpecialEquipment.Read")["data"], r => (string)r["P_ID"] == detail);
                var pending = new { P_ID = detail, RECORD_ID = record, DEVICE_ID = no, DEVICE_NAME = "行车", NEXT_DATE = "2026-03-10", INSPECT_DEPT_ID = "EAM_INSPECT_DEPT_1", CERTIFICATE_CODING = "C-9" };
                JObject saved = admin.DirectEvent(page, "btnSaveUn.Click", new { hdnJson = JsonConvert.SerializeObject(pending), sbxInspectDept = "EAM_INSPECT_DEPT_1", REMARK_NEW = "合格", dfdStart = "2026-03-01", dfdEnd = "2026-03-31" });

                Assert.Contains(record, saved["updates"]["gpnlPlanSpecialEquipment"].ToString());
                Assert.Equal("市特种设备检验所", Value("select INSPECT_DEPT_NAME from EAM_INSPECT_RECORD where P_ID=@record and PLAN_ID=@detail and REMARK='合格'", new { record, detail }));
                Assert.Equal(1m, Value("select STATUS from EAM_INSPECT_PLAN_DETAIL where P_ID=@detail", new { detail }));
                Assert.Equal(new DateTime(2027, 3, 10), Value("select NEXT_DATE from EAM_DEVICE_SPECIAL where P_ID=@no", new { no }));

                // editing the record moves the device's dates to the new inspection date
                var edited = new { P_ID = record, DEVICE_ID = no, INSPECT_DATE = "2026-03-12", REMARK = "复检" };
                admin.DirectEvent(page, "btnSave.Click", new { hdnJsonRecord = JsonConvert.SerializeObject(edited), sbxInspectRecordDept = "EAM_INSPECT_DEPT_2", dfdStart = "2026-03-01", dfdEnd = "2026-03-31" });
                Assert.Equal("市计量测试所", Value("select INSPECT_DEPT_NAME from EAM_INSPECT_RECORD where P_ID=@record", new { record }));
                Assert.Equal(new DateTime(2026, 3, 12), Value("select LAST_DATE from EAM_DEVICE_SPECIAL where P_ID=@no", new { no }));
            }
            finally
            {
                DbHelper.Execute("delete from EAM_DEVICE_SPECIAL where P_ID=@no; delete from EAM_INSPECT_PLAN_DETAIL where P_ID=@detail; delete from EAM_INSPECT_RECORD where P_ID=@record", new { no, detail, record });
            }
        }

        [Fact]
        public void MeasureEquipmentInspect_RecordingAPendingPlanMovesTheRegisterDates()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string no = "ME" + New(), detail = New(), record = New();
            DbHelper.Execute("insert into EAM_DEVICE_MEASURE (P_ID, DEVICE_NO, DEVICE_NAME, INSPECTION_CYCLE) values (@no, @no, '压力表', 6)", new { no });
            DbHelper.Execute("insert into EAM_INSPECT_PLAN_DETAIL (P_ID, SORT_ID, DEVICE_ID, DEVICE_NAME, NEXT_DATE, STATUS) values (@detail, '2', @no, '压力表', '2026-05-04', 0)", new { detail, no });
            try
            {
                var pending = new { P_ID = detail, RECORD_ID = record, DEVICE_ID = no, DEVICE_NAME = "压力表", NEXT_DATE = "2026-05-04" };
                admin.DirectEvent(Checkout + "MeasureEquipmentInspect.aspx", "btnSave.Click", new { hdnJson = JsonConvert.SerializeObject(pending), sbxInspectDept = "EAM_INSPECT_DEPT_2", REMARK_NEW = "", dfdStart = "2026-05-01", dfdEnd = "2026-05-31" });
                Assert.Equal("2", Value("select SORT_ID from EAM_INSPECT_RECORD where P_ID=@record", new { record }));
                Assert.Equal(new DateTime(2026, 11, 4), Value("select NEXT_DATE from EAM_DEVICE_MEASURE where P_ID=@no", new { no }));
            }
            finally
            {
                DbHelper.Execute("delete from EAM_DEVICE_MEASURE where P_ID=@no; delete from EAM_INSPECT_PLAN_DETAIL where P_ID=@detail; delete from EAM_INSPECT_RECORD where P_ID=@record", new { no, detail, record });
            }
        }

        [Fact]
        public void MeasureAppliance_PlanTakesInstrumentsOfAClassAndTheirRecordSetsTheNextDateToTheValidity()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string sort = New(), id = "MA" + New(), record = New(), plans = Checkout + "MeasureAppliancePlan.aspx";
            DbHelper.Execute("insert into EAM_MEASURE_SORT (SORT_ID, SORT_NAME, PARENT_ID) values (@sort, '千分尺', '')", new { sort });
            DbHelper.Execute("insert into EAM_MEASURE (P_ID, MEASURE_ID, MEASURE_NAME, SORT_ID, INSPECT_TYPE) values (@id, @id, '千分尺0-25', @sort, '2')", new { id, sort });
            string plan = null;
            try
            {
                admin.DirectEvent(plans, "btnSave.Click", new { hdnJson = JsonConvert.SerializeObject(new { PLAN_ID = "", REMARK = sort }), MONTH = "2026-07" });
                plan = (string)Value("select PLAN_ID from EAM_INSPECT_PLAN where REMARK=@sort and SORT_ID='3' and MONTH='2026-07-01'", new { sort });
                string add = Checkout + "MeasureAppliancePlanAdd.aspx?PLANID=" + plan, node = JsonConvert.SerializeObject(new { id = sort, SORT_ID = sort });
                JObject offered = admin.DirectEvent(add, "srePlanDetail.Read", new { tpnlInstrumentClassification_selected = node });
                JObject row = (JObject)offered["data"].Single();
                Assert.Equal("校准", (string)row["INSPECT_CONTENT"]);
                foreach (JProperty p in row.Properties().ToList()) if (p.Value.Type == JTokenType.Null) row[p.Name] = "";
                row.Remove("LAST_DATE");
                row.Remove("NEXT_DATE");
                Assert.Equal(1, (int)admin.DirectMethod(add, "SavePlan", new object[] { new JArray(row).ToString() })["result"]);
                Assert.Empty(admin.DirectEvent(add, "srePlanDetail.Read", new { tpnlInstrumentClassification_selected = node })["data"]);

                JObject detail = (JObject)admin.DirectEvent(plans, "srePlanDetail.Read", new { hdnPlanId = plan })["data"].Single();
                detail["RECORD_ID"] = record;
                detail["VALIDITY_DATE"] = "2027-01-15";
                admin.DirectEvent(Checkout + "MeasureApplianceInspect.aspx", "btnSave.Click", new { hdnJson = detail.ToString(), sbxInspectDept = "EAM_INSPECT_DEPT_2", REMARK_NEW = "", dfdStart = "2026-07-01", dfdEnd = "2026-07-31" });
                Assert.Equal(new DateTime(2027, 1, 15), Value("select NEXT_DATE from EAM_MEASURE where P_ID=@id", new { id }));
            }
            finally
            {
                DbHelper.Execute("delete from EAM_MEASURE where P_ID=@id; delete from EAM_MEASURE_SORT where SORT_ID=@sort; delete from EAM_INSPECT_RECORD where P_ID=@record", new { id, sort, record });
                if (plan != null) admin.DirectMethod(plans, "DeletePlan", new object[] { JsonConvert.SerializeObject(new[] { new { PLAN_ID = plan } }) });
            }
        }

        /// <summary>A device of the ledger, removed with the register and plan rows made for it by the returned action.</summary>
        private static Action Device(string no)
        {
            DbHelper.Execute("insert into EAM_DEVICE_INFO (P_ID, DEVICE_NO, DEVICE_NAME) values (@no, @no, '储罐')", new { no });
            return () => DbHelper.Execute("delete from EAM_DEVICE_SPECIAL where DEVICE_NO=@no; delete from EAM_DEVICE_MEASURE where DEVICE_NO=@no; "
                + "delete from EAM_INSPECT_PLAN_DETAIL where DEVICE_ID=@no; delete from EAM_DEVICE_INFO where P_ID=@no", new { no });
        }

        /// <summary>The device picker posts the device name as its value and the number as its text.</summary>
        private static System.Collections.Generic.Dictionary<string, string> Chosen(string no, string button, string json, string dept)
        {
            return new System.Collections.Generic.Dictionary<string, string> { { "__DirectEvent", button }, { "hdnJson", json }, { "hdnJsonDetail", json },
                { "wucChooseDevice$cbxDeviceId", "储罐" }, { "wucChooseDevice$cbxDeviceId_text", no }, { "sbxInspectDept", dept } };
        }

        [Fact]
        public void SpecialEquipment_RegisterRefusesADuplicateFiltersByTypeAndSetsTheDeviceCycle()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string no = "SP" + New(), page = Checkout + "SpecialEquipment.aspx";
            Action clear = Device(no);
            try
            {
                string json = JsonConvert.SerializeObject(new { P_ID = "", NEXT_DATE = "2027-01-10", INSPECTION_CYCLE = 12, DEVICE_TYPE = "02" });
                Assert.Contains("保存成功", SiteClient.Messages(admin.Post(page, Chosen(no, "Button1.Click", json, "EAM_INSPECT_DEPT_1"))));
                Assert.Contains("该设备已添加", SiteClient.Messages(admin.Post(page, Chosen(no, "Button1.Click", json, "EAM_INSPECT_DEPT_1"))));
                Assert.Equal(12m, Value("select INSPECTION_CYCLE from EAM_DEVICE_INFO where P_ID=@no", new { no }));
                string special = (string)Value("select P_ID from EAM_DEVICE_SPECIAL where DEVICE_NO=@no", new { no });
                // Saved again with the cycle left empty: the record is saved and the device keeps its cycle.
                json = JsonConvert.SerializeObject(new { P_ID = special, NEXT_DATE = "2027-01-10", DEVICE_TYPE = "02" });
                Assert.Contains("保存成功", SiteClient.Messages(admin.Post(page, Chosen(no, "Button1.Click", json, "EAM_INSPECT_DEPT_1"))));
                Assert.Equal(12m, Value("select INSPECTION_CYCLE from EAM_DEVICE_INFO where P_ID=@no", new { no }));
                Func<string, JToken> ofType = code => admin.DirectEvent(page, "sreSpecial.Read", new { tpnlType_selected = JsonConvert.SerializeObject(new { id = code, CODE = code }) })["data"];
                Assert.Contains(ofType("02"), r => (string)r["DEVICE_NO"] == no && (string)r["INSPECT_DEPT_NAME"] == "市特种设备检验所");
                Assert.DoesNotContain(ofType("01"), r => (string)r["DEVICE_NO"] == no);
                admin.DirectMethod(page, "DeleteClick", new object[] { JsonConvert.SerializeObject(new[] { new { P_ID = special } }) });
                Assert.Null(Value("select P_ID from EAM_DEVICE_SPECIAL where DEVICE_NO=@no", new { no }));
            }
            finally
            {
                clear();
            }
        }

        [Fact]
        public void SpecialEquipmentPlan_TakesRegisterDevicesOnceAndSingleDevicesAsNormalInspections()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string no = "SQ" + New(), hand = "SH" + New(), plans = Checkout + "SpecialEquipmentPlan.aspx", plan = null;
            Action clear = Device(no), clearHand = Device(hand);
            DbHelper.Execute("insert into EAM_DEVICE_SPECIAL (P_ID, DEVICE_ID, DEVICE_NO, DEVICE_NAME, LAST_DATE, NEXT_DATE, INSPECT_TYPE) values (@no, @no, @no, '储罐', '2026-01-10', '2027-01-10', '1'), "
                + "(@hand, @hand, @hand, '储罐', '2026-01-10', '2027-01-10', '1')", new { no, hand });
            try
            {
                admin.DirectEvent(plans, "btnSave.Click", new { hdnJson = JsonConvert.SerializeObject(new { PLAN_ID = "", REMARK = no }), MONTH = "2027-01" });
                plan = (string)Value("select PLAN_ID from EAM_INSPECT_PLAN where REMARK=@no and SORT_ID='1'", new { no });
                string add = Checkout + "SpecialEquipmentPlanAdd.aspx?PLANID=" + plan, all = JsonConvert.SerializeObject(new { id = "100000", ORGANIZATION_ID = "100000" });
                JObject row = (JObject)admin.DirectEvent(add, "srePlanDetail.Read", new { tpnlDept_selected = all })["data"].Single(r => (string)r["DEVICE_NO"] == no);
                foreach (JProperty p in row.Properties().ToList()) row[p.Name] = p.Value.Type == JTokenType.Null ? "" : p.Value.Type == JTokenType.Date ? ((DateTime)p.Value).ToString("yyyy-MM-dd") : p.Value.ToString();
                Assert.Equal(1, (int)admin.DirectMethod(add, "SavePlan", new object[] { new JArray(row).ToString() })["result"]);
                Assert.DoesNotContain(admin.DirectEvent(add, "srePlanDetail.Read", new { tpnlDept_selected = all })["data"], r => (string)r["DEVICE_NO"] == no);

                admin.Post(plans, Chosen(hand, "Button1.Click", JsonConvert.SerializeObject(new { P_ID = "", NEXT_DATE = "2027-01-20" }), "EAM_INSPECT_DEPT_1").Concat(new[] { new System.Collections.Generic.KeyValuePair<string, string>("hdnPlanId", plan) }).ToDictionary(k => k.Key, k => k.Value));
                Assert.Equal(new[] { "1|1", "2|0" }, admin.DirectEvent(plans, "srePlanDetail.Read", new { hdnPlanId = plan })["data"].Select(r => (int)r["SEQ_NO"] + "|" + (string)r["INSPECT_TYPE"]));
                // the device added by hand is pending inspection and no longer offered from the register
                Assert.Contains(admin.DirectEvent(Checkout + "SpecialEquipmentInspect.aspx", "sreUnPlanSpecialEquipment.Read")["data"], r => (string)r["DEVICE_ID"] == hand);
                Assert.DoesNotContain(admin.DirectEvent(add, "srePlanDetail.Read", new { tpnlDept_selected = all })["data"], r => (string)r["DEVICE_NO"] == hand);
            }
            finally
            {
                if (plan != null) admin.DirectMethod(plans, "DeletePlan", new object[] { JsonConvert.SerializeObject(new[] { new { PLAN_ID = plan } }) });
                clear();
                clearHand();
            }
        }

        [Fact]
        public void MeasureEquipment_RegisterAndItsCalibrationPlan()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string no = "MQ" + New(), page = Checkout + "MeasureEquipment.aspx", plans = Checkout + "MeasureEquipmentPlan.aspx", plan = null;
            Action clear = Device(no);
            try
            {
                string json = JsonConvert.SerializeObject(new { P_ID = "", LAST_DATE = "2026-06-01", NEXT_DATE = "2026-12-01", INSPECTION_CYCLE = 6 });
                Assert.Contains("保存成功", SiteClient.Messages(admin.Post(page, Chosen(no, "Button1.Click", json, "EAM_INSPECT_DEPT_2"))));
                Assert.Contains(admin.DirectEvent(page, "sreMeasure.Read")["data"], r => (string)r["DEVICE_NO"] == no);

                admin.DirectEvent(plans, "btnSave.Click", new { hdnJson = JsonConvert.SerializeObject(new { PLAN_ID = "", REMARK = no }), MONTH = "2026-12" });
                plan = (string)Value("select PLAN_ID from EAM_INSPECT_PLAN where REMARK=@no and SORT_ID='2'", new { no });
                string add = Checkout + "MeasureEquipmentPlanAdd.aspx?PLANID=" + plan;
                var row = new { DEVICE_NO = no, DEVICE_NAME = "储罐", LAST_DATE = "2026-06-01", NEXT_DATE = "2026-12-01", INSPECT_DEPT_ID = "EAM_INSPECT_DEPT_2", INSPECT_DEPT_NAME = "市计量测试所", INSPECT_CONTENT = "", INSPECT_TYPE = "2", INSPECT_PERSON = "" };
                Assert.Equal(1, (int)admin.DirectMethod(add, "SavePlan", new object[] { JsonConvert.SerializeObject(new[] { row }) })["result"]);
                Assert.Equal("2026-12-01", ((DateTime)Value("select NEXT_DATE from EAM_INSPECT_PLAN_DETAIL where PLAN_ID=@plan and DEVICE_ID=@no", new { plan, no })).ToString("yyyy-MM-dd"));
            }
            finally
            {
                if (plan != null) admin.DirectMethod(plans, "DeletePlan", new object[] { JsonConvert.SerializeObject(new[] { new { PLAN_ID = plan } }) });
                clear();
            }
        }
    }
}
