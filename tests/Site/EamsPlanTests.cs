/*
 * End-to-end tests for the EAMS pages, driven through a signed-in SiteClient that calls page
 * direct methods and direct events with form fields, with results checked against the database
 * through DbHelper. Each test works on rows keyed by a fresh random id, runs its checks inside
 * try, and removes what it made in finally. Most tests get that cleanup as an Action from a setup
 * helper. YearPlanWithItem builds on Device, and its cleanup calls Device's cleanup last. The
 * tests cover equipment and device start/stop, install tests, plan types, yearly, quarterly and
 * monthly plans, untreated and fault items, status change requests, spare part stock and
 * purchasing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ALSAREL.Component.Data;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>EAMS overhaul plans, spare parts, device status and start/stop records.</summary>
    public class EamsPlanTests
    {
        /// <summary>
        /// Folder prefixes joined directly to page file names, so each needs its trailing slash.
        /// </summary>
        private const string Working = "EAMS/Working/";
        private const string Plan = "EAMS/Plan/";

        /// <summary>
        /// Takes the first 12 of the 32 hex digits of a "N"-format GUID. Tests prefix it, so "eq"
        /// plus 12 digits gives a 14-character id. This makes clashes between runs or tests
        /// unlikely.
        /// </summary>
        private static string New()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        /// <summary>
        /// Single-value lookup. The tests read a null result as "no matching row" when they check
        /// that something was deleted.
        /// </summary>
        private static object Value(string sql, object param = null)
        {
            return DbHelper.Scalar(sql, param);
        }

        /// <summary>A device of its own; removed with its records by the returned action.</summary>
        private static Action Device(string device)
        {
            // Uses one string for both P_ID and DEVICE_NO, so a test can pass the same id wherever
            // a page expects a device key or a device number.
            DbHelper.Execute("insert into EAM_DEVICE_INFO (P_ID, DEVICE_NO, DEVICE_NAME) values (@device, @device, '测试泵')", new { device });
            // The cleanup removes running records and install tests before the device row they
            // refer to. Status records and plan rows are not touched here; the tests that make
            // them clear them first.
            return () => DbHelper.Execute("delete from EAM_DEVICE_RUNNING_RECORD where DEVICE_ID=@device; delete from EAM_DEVICE_INSTALL_TEST where DEVICE_ID=@device; delete from EAM_DEVICE_INFO where P_ID=@device", new { device });
        }

        /// <summary>
        /// The id is sent with a space on each side. The test expects it stored trimmed and
        /// upper-cased, and it deletes through that upper-case form.
        /// </summary>
        [Fact]
        public void Equipment_IsSavedUnderItsTrimmedUpperCaseIdAndDeleted()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string id = "eq" + New();
            // DirectMethod takes the page, the method name, positional arguments (none here) and
            // the posted form fields. Messages pulls out the text shown to the user, which is
            // checked for the save-success wording.
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(Working + "EquipManage.aspx", "SaveEquip", new object[0], new { txtEquipId = " " + id + " ", txtEquipName = "常减压" })));
            Assert.Equal("常减压", Value("select EQ_NAME from EAM_EQUIP_INFO where EQ_ID=@id", new { id = id.ToUpper() }));
            Assert.Contains("删除成功", SiteClient.Messages(admin.DirectMethod(Working + "EquipManage.aspx", "DeleteEquip", new object[0], new { gpnlEquip_selected = id.ToUpper() })));
            // A null here means no equipment row is left after DeleteEquip.
            Assert.Null(Value("select EQ_ID from EAM_EQUIP_INFO where EQ_ID=@id", new { id }));
        }

        [Fact]
        public void EquipmentStartStop_StatusFollowsTheLatestRecordAndTheNextTypeIsPreselected()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            // The equipment is created through the same page that records its start/stop history,
            // so STATUS on EAM_EQUIP_INFO is there to be updated.
            string id = "EQ" + New(), page = Working + "EquipManageStartStop.aspx";
            admin.DirectMethod(page, "SaveEquip", new object[0], new { txtEquipId = id, txtEquipName = "装置" });
            try
            {
                // With no records yet, Add returns control updates in which the type box has
                // option "1" preselected. After a "1" record, the next save here is type "0".
                Assert.Contains("value=\"1\" selected", admin.DirectMethod(page, "Add", new object[] { id }, new { hdnEquipId = id })["updates"]["sbxType"].ToString());
                // An empty txtPid makes each Save a new record. The first record is type 1; the
                // second, planned and actually dated later, is type 0.
                admin.DirectMethod(page, "Save", new object[0], new { hdnEquipId = id, hdnEquipName = "装置", sbxType = "1", dfPlanDate = "2026-03-01", dfActualDate = "2026-03-01", txtReason = "开车", txtPid = "" });
                admin.DirectMethod(page, "Save", new object[0], new { hdnEquipId = id, hdnEquipName = "装置", sbxType = "0", dfPlanDate = "2026-03-05", dfActualDate = "2026-03-06", txtReason = "检修", txtPid = "" });
                // STATUS takes the type of the latest record, here 0 from the second save.
                Assert.Equal("0", Value("select STATUS from EAM_EQUIP_INFO where EQ_ID=@id", new { id }));
                // Reading the detail store for this equipment must return both saved records.
                JToken records = admin.DirectEvent(page, "sreEquipDetail.Read", new { hdnEquipId = id })["data"];
                Assert.Equal(2, records.Count());
                // The next assertion expects STATUS to return to 1. That only holds if the first
                // row read is the later type-0 record, so the store's row order matters to this
                // test.
                admin.DirectMethod(page, "Delete", new object[] { (string)records.First["P_ID"] }, new { hdnEquipId = id });
                Assert.Equal("1", Value("select STATUS from EAM_EQUIP_INFO where EQ_ID=@id", new { id }));
            }
            finally
            {
                // This runs even when an assertion fails, so the equipment does not outlive the
                // test.
                admin.DirectMethod(page, "DeleteEquip", new object[] { id });
            }
            // Checked after DeleteEquip: the start record left over must have gone with the
            // equipment.
            Assert.Null(Value("select EQ_ID from EAM_EQUIP_RUNNING_RECORD where EQ_ID=@id", new { id }));
        }

        [Fact]
        public void DeviceStartStop_IsRecordedWithAReasonAndSetsTheRunningStatus()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            // Unlike the equipment test, the device row is inserted directly by Device, and the
            // page only adds records to it.
            string device = "DV" + New(), page = Working + "EquipStartStop.aspx";
            Action clear = Device(device);
            try
            {
                // The reason list must offer the reason text that the Save below submits through
                // sbxReason.
                Assert.Contains("故障停机", admin.DirectEvent(page, "sreDeviceStartStopReason.Read").ToString());
                // Add is called before Save in the same order the page uses it; its response is
                // not checked.
                admin.DirectMethod(page, "Add", new object[0], new { hdnEquipId = device });
                // A type "0" save with a reason. The assertions below check both the device's
                // running status and the stored reason.
                Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(page, "Save", new object[0],
                    new { hdnEquipId = device, txtDeviceNo = device, txtDeviceName = "测试泵", sbxType = "0", dfPlanDate = "2026-03-01", dfActualDate = "2026-03-02", sbxReason = "故障停机", txtPid = "" })));
                // RUNNING_STATUS takes the type of the new record, 0.
                Assert.Equal("0", Value("select RUNNING_STATUS from EAM_DEVICE_INFO where P_ID=@device", new { device }));
                // Single also asserts that exactly one record exists for this fresh device.
                JToken record = admin.DirectEvent(page, "sreEquipDetail.Read", new { hdnEquipId = device })["data"].Single();
                Assert.Equal("故障停机", (string)record["REASON"]);
                // The device list on the page includes the test device by its id.
                Assert.Contains(device, admin.DirectEvent(page, "sreEquip.Read").ToString());
            }
            finally
            {
                // Device's cleanup also deletes the running record created by Save.
                clear();
            }
        }

        [Fact]
        public void InstallTest_RecordsAreAddedEditedAndDeleted()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string device = "DV" + New(), page = Working + "DeviceInstallTest.aspx";
            Action clear = Device(device);
            try
            {
                // An empty txtPid makes this first Save an insert. The same fields with a P_ID
                // would update that record instead.
                var form = new { hdnEquipId = device, txtDeviceNo = device, txtDeviceName = "测试泵", cbxType = "1", dfStartDate = "2026-03-01", dfEndDate = "2026-03-03", txtReason = "基础安装", txtPid = "" };
                Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(page, "Save", new object[0], form)));
                // Exactly one install record exists for the device; its P_ID is needed for the
                // edit and the delete.
                string pid = (string)admin.DirectEvent(page, "sreEquipDetail.Read", new { hdnEquipId = device })["data"].Single()["P_ID"];
                // Sending the stored pid makes this Save an update of that row rather than a
                // second record. The REASON check below proves the row changed.
                admin.DirectMethod(page, "Save", new object[0], new { hdnEquipId = device, txtDeviceNo = device, txtDeviceName = "测试泵", cbxType = "2", dfStartDate = "2026-03-04", dfEndDate = "2026-03-05", txtReason = "单机调试", txtPid = pid });
                Assert.Equal("单机调试", Value("select REASON from EAM_DEVICE_INSTALL_TEST where P_ID=@pid", new { pid }));
                // Delete takes the record id as its positional argument; hdnEquipId supplies the
                // device context.
                Assert.Contains("删除成功", SiteClient.Messages(admin.DirectMethod(page, "Delete", new object[] { pid }, new { hdnEquipId = device })));
                // The row must be gone after the delete.
                Assert.Null(Value("select P_ID from EAM_DEVICE_INSTALL_TEST where P_ID=@pid", new { pid }));
            }
            finally
            {
                clear();
            }
        }

        /// <summary>A department of its own with a device, and a yearly plan of this year with one item dated on the given day.</summary>
        private static Action YearPlanWithItem(SiteClient admin, string dept, DateTime day, out string planId, out string itemId)
        {
            // The department is placed under parent '100000'. Its id is also given to Device, so
            // the department and its device share one id, which later tests compare against
            // DEVICE_ID.
            DbHelper.Execute("insert into WELVALIA_ORGANIZATION (ORGANIZATION_ID, PARENT_ID, ORGANIZATION_NAME, SEQ, ENABLE) values (@dept, '100000', concat('部门', @dept), 99, 1)", new { dept });
            Action clear = Device(dept);
            // A null PLAN_ID in hdnJson makes this a new yearly plan for the department in the
            // current year.
            admin.DirectEvent(Plan + "PlanYear.aspx", "btnSave.Click", new { hdnJson = JsonConvert.SerializeObject(new { PLAN_ID = (string)null, DEPT_ID = dept }), cbxYear = DateTime.Today.Year.ToString() });
            // Type '1' is the yearly plan. The department is new, so this lookup finds only the
            // plan just saved.
            planId = (string)Value("select PLAN_ID from EAM_PLAN where DEPT_ID=@dept and PLAN_TYPE='1'", new { dept });
            // A null P_ID makes the item new. The date goes as yyyy-MM-dd, and COST and
            // REQUIRED_TIME are numbers, not strings.
            var item = new { P_ID = (string)null, PLAN_DATE = day.ToString("yyyy-MM-dd"), DEPT_ID = dept, PLAN_CONTENT = "更换轴承", COST = 1200, REQUIRED_TIME = 8 };
            // Posted as a raw form because the device chooser's field names contain '$'. The
            // device name goes in cbxDeviceId and the id in its _text field, and the year plan
            // test then expects DEVICE_ID to equal the id. MIDDLE is the item type.
            admin.Post(Plan + "PlanYear.aspx", new Dictionary<string, string> { { "__DirectEvent", "Button1.Click" }, { "hdnJsonDetail", JsonConvert.SerializeObject(item) }, { "hdnPlanId", planId },
                { "wucChooseDevice$cbxDeviceId", "测试泵" }, { "wucChooseDevice$cbxDeviceId_text", dept }, { "cbxPlanDetailType", "MIDDLE" } });
            // The plan has only this one detail, so the lookup by PLAN_ID returns the new item.
            itemId = (string)Value("select P_ID from EAM_PLAN_DETAIL where PLAN_ID=@planId", new { planId });
            return () =>
            {
                // Relations are deleted first because their subquery needs the plan rows still
                // present. Then details, plans and the department are deleted, and finally the
                // device through Device's cleanup.
                DbHelper.Execute("delete from EAM_PLAN_RELATION where PLAN_ID in (select PLAN_ID from EAM_PLAN where DEPT_ID=@dept); delete from EAM_PLAN_DETAIL where DEPT_ID=@dept; "
                    + "delete from EAM_PLAN where DEPT_ID=@dept; delete from WELVALIA_ORGANIZATION where ORGANIZATION_ID=@dept", new { dept });
                clear();
            };
        }

        /// <summary>
        /// Reads the detail store that the named plan page shows for one plan. Different plan pages
        /// are used so each page's listing is checked.
        /// </summary>
        private static JToken Items(SiteClient admin, string page, string planId)
        {
            return admin.DirectEvent(Plan + page, "srePlanDetail.Read", new { hdnPlanId = planId })["data"];
        }

        [Fact]
        public void PlanTypes_AreAddedAndDeleted()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string name = "巡检" + New();
            // A null SORT_ID makes a new plan type. The random name makes it findable among
            // existing types.
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(Plan + "PlanType.aspx", "Button1.Click", new { hdnJson = JsonConvert.SerializeObject(new { SORT_ID = (string)null, SORT_NAME = name, SEQ_NO = 9 }) })));
            // Single with the name filter also asserts that the type was saved exactly once.
            JToken sort = admin.DirectEvent(Plan + "PlanType.aspx", "srePlanDetail.Read")["data"].Single(r => (string)r["SORT_NAME"] == name);
            // DeletePlanDetail takes a JSON array of the rows to delete, here one row as read from
            // the store.
            Assert.Contains("删除成功", SiteClient.Messages(admin.DirectMethod(Plan + "PlanType.aspx", "DeletePlanDetail", new object[] { JsonConvert.SerializeObject(new[] { sort }) })));
            // Null means no type with that name remains.
            Assert.Null(Value("select SORT_ID from EAM_PLAN_SORT where SORT_NAME=@name", new { name }));
        }

        [Fact]
        public void YearPlan_ItemsTakeTheDeviceAndTypeChosenAndAreDeleted()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string dept = "D" + New(), planId, itemId;
            // The item is dated in the middle of March of the current year, inside the yearly
            // plan.
            Action clear = YearPlanWithItem(admin, dept, new DateTime(DateTime.Today.Year, 3, 15), out planId, out itemId);
            try
            {
                JToken item = Items(admin, "PlanYear.aspx", planId).Single();
                // DEVICE_ID is the department id because Device was given the same id.
                Assert.Equal(dept, (string)item["DEVICE_ID"]);
                // The MIDDLE type posted in the fixture is shown under its sort name.
                Assert.Equal("中修", (string)item["SORT_NAME"]);
                // Items entered on the plan page carry PLAN_RESOURCE "0". Later tests see "1" on
                // copies from history and "3" on items taken from faults.
                Assert.Equal("0", (string)item["PLAN_RESOURCE"]);
                // The delete takes the item row as read, wrapped in a one-element JSON array.
                Assert.Contains("删除成功", SiteClient.Messages(admin.DirectMethod(Plan + "PlanYear.aspx", "DeletePlanDetail", new object[] { JsonConvert.SerializeObject(new[] { item }) }, new { hdnPlanId = planId })));
                // No item is left on the plan.
                Assert.Empty(Items(admin, "PlanYear.aspx", planId));
            }
            finally
            {
                clear();
            }
        }

        [Fact]
        public void QuarterPlan_IsStoredOnTheFirstMonthOfItsQuarterAndShownAsThatQuarter()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string dept = "D" + New(), year = DateTime.Today.Year.ToString();
            // Only the yearly plan and its department are needed here. The item and plan ids are
            // discarded.
            Action clear = YearPlanWithItem(admin, dept, DateTime.Today, out _, out _);
            try
            {
                // Saves a new quarterly plan for quarter 3 of the current year.
                admin.DirectEvent(Plan + "PlanQuarter.aspx", "btnSave.Click", new { hdnJson = JsonConvert.SerializeObject(new { PLAN_ID = (string)null, DEPT_ID = dept }), cbxYear = year, cbxQuarter = "3" });
                // A quarter is stored on the first day of its first month: quarter q starts in
                // month 3q−2, so 3 gives month 7. Type '2' is the quarterly plan.
                Assert.Equal(new DateTime(DateTime.Today.Year, 7, 1), Value("select PLAN_DATE from EAM_PLAN where DEPT_ID=@dept and PLAN_TYPE='2'", new { dept }));
                // The plan list is filtered by year and by the selected department, sent as JSON
                // with both id and ORGANIZATION_ID.
                JToken plan = admin.DirectEvent(Plan + "PlanQuarter.aspx", "srePlan.Read", new { hdnYear = year, tpnlInstitution_selected = JsonConvert.SerializeObject(new { id = dept, ORGANIZATION_ID = dept }) })["data"].Single();
                // The stored month-7 date is shown back as quarter "3".
                Assert.Equal("3", (string)plan["PLAN_DATE_QUARTER"]);
            }
            finally
            {
                clear();
            }
        }

        [Fact]
        public void MonthPlan_TakesInTheItemsOfItsMonthAndHistoryItemsMoveIntoIt()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string dept = "D" + New(), yearPlan, itemId;
            // The item sits on the 20th of month 5 of a fixed year, away from the current one.
            Action clear = YearPlanWithItem(admin, dept, new DateTime(2030, 5, 20), out yearPlan, out itemId);
            try
            {
                // A new monthly plan for month 5 of that year.
                admin.DirectEvent(Plan + "PlanMonth.aspx", "btnSave.Click", new { hdnJson = JsonConvert.SerializeObject(new { PLAN_ID = (string)null, DEPT_ID = dept }), PLAN_DATE = "2030-05" });
                // Type '3' is the monthly plan. Only one exists for this department at this point.
                string monthPlan = (string)Value("select PLAN_ID from EAM_PLAN where DEPT_ID=@dept and PLAN_TYPE='3'", new { dept });
                // The month plan lists the year plan's own item, with the same P_ID. The item is
                // shared with the month plan, not copied into it.
                Assert.Equal(itemId, (string)Items(admin, "PlanMonth.aspx", monthPlan).Single()["P_ID"]);

                // the June plan copies the May item from history: the day stays, the month becomes June
                admin.DirectEvent(Plan + "PlanMonth.aspx", "btnSave.Click", new { hdnJson = JsonConvert.SerializeObject(new { PLAN_ID = (string)null, DEPT_ID = dept }), PLAN_DATE = "2030-06" });
                // Both month plans are type '3', so month 6 picks the new one.
                string june = (string)Value("select PLAN_ID from EAM_PLAN where DEPT_ID=@dept and PLAN_TYPE='3' and month(PLAN_DATE)=6", new { dept });
                // The history page takes the target plan id, its type and its first day in the
                // query string.
                string history = Plan + "AddFromHistory.aspx?PLANID=" + june + "&PLANTYPE=3&PLANDATE=2030-06-01T00:00:00";
                // Choosing the month-5 plan as source returns its items already re-dated into the
                // target month: the 20th of month 5 becomes the 20th of month 6.
                JToken carried = admin.DirectEvent(history, "srePlanDetail.Read", new { cbxPlan = monthPlan })["data"];
                Assert.Equal(new DateTime(2030, 6, 20), (DateTime)carried.Single()["PLAN_DATE"]);
                // SavePlan takes the rows as read and returns 1 on success.
                Assert.Equal(1, (int)admin.DirectMethod(history, "SavePlan", new object[] { carried.ToString() })["result"]);
                JToken copy = Items(admin, "PlanMonth.aspx", june).Single();
                // The copy is a new item in the month-6 plan, marked with PLAN_RESOURCE "1", and
                // keeps the shifted date.
                Assert.Equal("1", (string)copy["PLAN_RESOURCE"]);
                Assert.Equal(new DateTime(2030, 6, 20), (DateTime)copy["PLAN_DATE"]);
            }
            finally
            {
                clear();
            }
        }

        [Fact]
        public void Untreated_ListsOnlyOpenItemsOfThePeriodEndDayIncluded()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string dept = "D" + New(), planId, itemId;
            // The item falls on the last day of month 8, to test the end of the period.
            Action clear = YearPlanWithItem(admin, dept, new DateTime(2030, 8, 31), out planId, out itemId);
            try
            {
                // The period runs from the first to the last day of month 8, for this department
                // only.
                var august = new { START_DATE = "2030-08-01", END_DATE = "2030-08-31", tpnlDept_selected = JsonConvert.SerializeObject(new { id = dept, ORGANIZATION_ID = dept }) };
                // The item dated on the end day is listed, so the end date is inclusive.
                Assert.Equal(itemId, (string)admin.DirectEvent(Plan + "PlanUntreated.aspx", "srePlanDetail.Read", august)["data"].Single()["P_ID"]);
                // A month-7 period for the same department lists nothing.
                Assert.Empty(admin.DirectEvent(Plan + "PlanUntreated.aspx", "srePlanDetail.Read", new { START_DATE = "2030-07-01", END_DATE = "2030-07-31", august.tpnlDept_selected })["data"]);
                // Setting STATUS to 1 directly marks the item as handled.
                DbHelper.Execute("update EAM_PLAN_DETAIL set STATUS=1 where P_ID=@itemId", new { itemId });
                // Handled items are no longer listed, even inside the period.
                Assert.Empty(admin.DirectEvent(Plan + "PlanUntreated.aspx", "srePlanDetail.Read", august)["data"]);
            }
            finally
            {
                clear();
            }
        }

        [Fact]
        public void FaultItems_MarkTheFaultPlannedUntilTheItemIsDeleted()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string dept = "D" + New(), fault = "F" + New(), planId, itemId;
            Action clear = YearPlanWithItem(admin, dept, new DateTime(2030, 9, 1), out planId, out itemId);
            // A fault on the test device, started before the plan item's date. Its FAULTY_DSCR
            // becomes the plan content below.
            DbHelper.Execute("insert into EAM_FAULT_RECORD (P_ID, SORT_ID, DEVICE_ID, DEVICE_NAME, FAULTY_DSCR, START_DATE) values (@fault, 'FAULT_MECH', @dept, '测试泵', '轴承异响', '2030-08-20')", new { fault, dept });
            try
            {
                // PLANID in the query tells the page which plan the fault items are added to.
                string page = Plan + "AddFromFault.aspx?PLANID=" + planId;
                // The new fault appears among those offered for planning.
                JToken row = admin.DirectEvent(page, "sreFault.Read")["data"].Single(r => (string)r["P_ID"] == fault);
                // SavePlan takes a JSON array of fault rows and returns 1 on success.
                Assert.Equal(1, (int)admin.DirectMethod(page, "SavePlan", new object[] { new JArray(row).ToString() })["result"]);
                // Once planned, the fault is no longer offered.
                Assert.DoesNotContain(fault, admin.DirectEvent(page, "sreFault.Read").ToString());
                // The new item records its source fault in FAULT_ID, is marked PLAN_RESOURCE "3",
                // and takes the fault description as its content.
                JToken item = Items(admin, "PlanYear.aspx", planId).Single(r => (string)r["FAULT_ID"] == fault);
                Assert.Equal("3", (string)item["PLAN_RESOURCE"]);
                Assert.Equal("轴承异响", (string)item["PLAN_CONTENT"]);
                // Edits the item through the quarter page, changing its content by P_ID.
                admin.Post(Plan + "PlanQuarter.aspx", new Dictionary<string, string> { { "__DirectEvent", "Button1.Click" }, { "hdnJsonDetail", JsonConvert.SerializeObject(new { P_ID = (string)item["P_ID"], PLAN_CONTENT = "更换轴承" }) },
                    { "wucChooseDevice$cbxDeviceId", "测试泵" }, { "wucChooseDevice$cbxDeviceId_text", dept }, { "cbxPlanDetailType", "MIDDLE" } });
                item = Items(admin, "PlanYear.aspx", planId).Single(r => (string)r["FAULT_ID"] == fault);
                // The edit keeps the fault origin mark.
                Assert.Equal("3", (string)item["PLAN_RESOURCE"]);
                admin.DirectMethod(Plan + "PlanYear.aspx", "DeletePlanDetail", new object[] { new JArray(item).ToString() }, new { hdnPlanId = planId });
                // Deleting the item resets the fault's OVERHAUL_FLAG to 0. The column reads back
                // as decimal, hence 0m.
                Assert.Equal(0m, Value("select OVERHAUL_FLAG from EAM_FAULT_RECORD where P_ID=@fault", new { fault }));
            }
            finally
            {
                // The fault row is removed before the fixture cleanup deletes its device.
                DbHelper.Execute("delete from EAM_FAULT_RECORD where P_ID=@fault", new { fault });
                clear();
            }
        }

        [Fact]
        public void StatusChange_DevicesPickedIntoARequestAreEditedAndRemoved()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            // The picker page gets the request id and name in its query string. A fresh id keeps
            // the request apart from others.
            string device = "DV" + New(), apply = "AP" + New(), picker = Working + "DeviceSelect.aspx?APPLY_ID=" + apply + "&APPLY_NAME=" + apply;
            Action clear = Device(device);
            try
            {
                // The picker lists the test device; the row supplies the device name.
                JToken row = admin.DirectEvent(picker, "sreDevice.Read")["data"].Single(r => (string)r["P_ID"] == device);
                // The chosen device rows go as JSON, with the device number and its current
                // running status "1".
                var picked = new[] { new { DEPT_ID = "", EQ_ID = "", DEVICE_NO = device, DEVICE_NAME = (string)row["DEVICE_NAME"], RUNNING_STATUS = "1" } };
                // Adds the picked devices as lines of the request.
                Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(picker, "AddDeviceSelect", new object[] { JsonConvert.SerializeObject(picked) }, new { hidApplyId = apply, hidApplyName = apply })));
                string detail = Working + "DeviceStatusChangeApplyDetail.aspx?APPLY_ID=" + apply + "&APPLY_NAME=" + apply;
                // The request detail shows exactly one line for the picked device.
                JToken line = admin.DirectEvent(detail, "sreDetail.Read", new { hidApplyId = apply })["data"].Single();
                // The edited line keeps its P_ID and sets a destination department and a cost. The
                // destination is checked in the database next.
                var edited = new[] { new { P_ID = (string)line["P_ID"], DEVICE_ID = device, DEVICE_NAME = "测试泵", RESOURCE_DEPT = "", RESOURCE_EQ = "", STATUS_BEFORE = "1", DESTINATION_DEPT = "WS01", DESTINATION_EQ = "", COST = "300", PRICE = "", REMARK = "停用" } };
                // Saves the edited lines together with the request header fields, including
                // operate type "0".
                admin.DirectMethod(detail, "SaveApplyDevice", new object[] { JsonConvert.SerializeObject(edited) }, new { hidApplyId = apply, txtApplyName = apply, cbxOperateType = "0", nfCost = "300", nfSettlementCycle = "1" });
                // The request's status record holds the chosen destination department.
                Assert.Equal("WS01", Value("select DESTINATION_DEPT from EAM_DEVICE_STATUS_RECORD where APPLY_ID=@apply", new { apply }));
                // With operate type "0", STATUS_AFTER is stored as 0, which reads back as decimal.
                Assert.Equal(0m, Value("select STATUS_AFTER from EAM_DEVICE_STATUS_RECORD where APPLY_ID=@apply", new { apply }));
                // Removes the line first, then the request itself; both steps report the
                // delete-success wording.
                Assert.Contains("删除成功", SiteClient.Messages(admin.DirectMethod(detail, "DeleteApplyDevice", new object[0], new { hidApplyId = apply, gpnlStatusChangeApplyDetail_selected = (string)line["P_ID"] })));
                Assert.Contains("删除成功", SiteClient.Messages(admin.DirectMethod(Working + "DeviceStatusChangeApply.aspx", "Delete", new object[0], new { gpnlApply_selected = apply })));
                // The request header must be gone.
                Assert.Null(Value("select APPLY_ID from EAM_DEVICE_STATUS_APPLY where APPLY_ID=@apply", new { apply }));
            }
            finally
            {
                clear();
            }
        }

        [Fact]
        public void SpareParts_AreSavedForTheirDevicesListedByDeviceAndDeleted()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            // Part number and device get their own random ids.
            string device = "D" + New(), no = "BJ" + New(), page = "EAMS/SpareParts/";
            Action clear = Device(device);
            try
            {
                string part = JsonConvert.SerializeObject(new { ATTACHMENT_NO = no, ATTACHMENT_NAME = "轴承", SPEC = "6205", TEXTURE = "GCr15", ASSET_ID = "ZC-1", QUOTA = 4 });
                // An empty hdnAttachmentID makes this a new part. ddfDevice_value links it to the
                // test device.
                Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(page + "SparePartEdit.aspx", "Save", new object[] { part }, new { hdnAttachmentID = "", ddfDevice_value = device })));
                // The ledger filtered by the device lists exactly this part.
                JToken row = admin.DirectEvent(page + "SparePartsLedger.aspx", "sreSparePart.Read", new { hdnDeviceID = device })["data"].Single();
                // One comparison checks number, material and asset id together.
                Assert.Equal(no + "/GCr15/ZC-1", (string)row["ATTACHMENT_NO"] + "/" + row["TEXTURE"] + "/" + row["ASSET_ID"]);

                // an edit opens the part and saves over it
                string id = (string)row["ATTACHMENT_ID"], edit = page + "SparePartEdit.aspx?ObjectID=" + id;
                // Opening the edit page with ObjectID pre-fills the form, so the asset id appears
                // as an input value.
                Assert.Contains("value=\"ZC-1\"", admin.Get(edit).Content.ReadAsStringAsync().Result);
                // Including ATTACHMENT_ID makes this Save overwrite the existing part.
                part = JsonConvert.SerializeObject(new { ATTACHMENT_ID = id, ATTACHMENT_NO = no, ATTACHMENT_NAME = "轴承", SPEC = "6205", TEXTURE = "45#", ASSET_ID = "ZC-2", QUOTA = 4 });
                Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(edit, "Save", new object[] { part }, new { hdnAttachmentID = id, ddfDevice_value = device })));
                // Counting rows by part number proves the edit made no second part. For example
                // "1|45#|ZC-2" means one row, carrying the new values.
                Assert.Equal("1|45#|ZC-2", Value("select concat(count(*),'|',max(TEXTURE),'|',max(ASSET_ID)) from EAM_ATTACHMENT_INFO where ATTACHMENT_NO=@no", new { no }));
                // The ledger filtered by the top organization id also lists the part.
                Assert.Contains(no, admin.DirectEvent(page + "SparePartsLedger.aspx", "sreSparePart.Read", new { hdnDeviceID = "100000" })["data"].ToString());
                // The ledger delete takes the selected part id from the grid field.
                admin.DirectMethod(page + "SparePartsLedger.aspx", "Delete", new object[0], new { gpnlSparePart_selected = (string)row["ATTACHMENT_ID"] });
                // Null means the part record is gone.
                Assert.Null(Value("select ATTACHMENT_ID from EAM_ATTACHMENT_INFO where ATTACHMENT_NO=@no", new { no }));
            }
            finally
            {
                // Device links go first, joined to the part through its number, then the part
                // itself.
                DbHelper.Execute("delete d from EAM_ATTACHMENT_DEVICE d join EAM_ATTACHMENT_INFO a on a.ATTACHMENT_ID=d.ATTACHMENT_ID where a.ATTACHMENT_NO=@no; delete from EAM_ATTACHMENT_INFO where ATTACHMENT_NO=@no", new { no });
                clear();
            }
        }

        [Fact]
        public void SparePartStock_FollowsReceiptsAndIssuesAndAShortIssueIsRefused()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string id = "BJ" + New(), page = "EAMS/SpareParts/", today = DateTime.Today.ToString("yyyy-MM-dd");
            // Seeds a part with stock 0, an open purchase list of 4 for it, and an issue demand of
            // 2. All rows share the random id.
            DbHelper.Execute("insert into EAM_ATTACHMENT_INFO (ATTACHMENT_ID, ATTACHMENT_NO, ATTACHMENT_NAME, INVENTORY) values (@id, @id, '轴承', 0); insert into EAM_PURCHASE_LIST (PURCHASE_NO, STATUS) values (@id, 1); insert into EAM_PURCHASE_LIST_DETAIL (PURCHASE_NO, ATTACHMENT_ID, PURCHASE_NUM) values (@id, @id, 4); insert into EAM_ATTACHMENT_OUTDEMAND (P_ID, SOURCE_ID, ATTACHMENT_ID, ATTACHMENT_NUM) values (@id, 'XQ', @id, 2)", new { id });
            try
            {
                // Every call uses today's date range. hdnSelecedList names the purchase list.
                var dates = new { dfdStart = today, dfdEnd = today, dfdOutboundDate = today, tfdPickPerson = "张三", hdnSelecedList = id };
                // A manual receipt of 5 brings stock from 0 to 5.
                Assert.Contains("入库成功", SiteClient.Messages(admin.DirectMethod(page + "SparePartsStorage.aspx", "ManuelStorage", new object[] { JsonConvert.SerializeObject(new[] { new { ATTACHMENT_ID = id, STORAGENUM = "5", PURCHASE_PRICE = "12.5" } }) }, dates)));
                string list = JsonConvert.SerializeObject(new[] { new { PURCHASE_NO = id, ATTACHMENT_ID = id, PURCHASE_NUM = "4" } });
                // Receiving the purchase list adds its 4, bringing stock to 9.
                Assert.Contains("入库成功", SiteClient.Messages(admin.DirectMethod(page + "SparePartsStorage.aspx", "PurchaseStorage", new object[] { list }, dates)));
                // Receiving the same list again is refused as already changed, so it is counted
                // only once.
                Assert.Contains("已经被修改", SiteClient.Messages(admin.DirectMethod(page + "SparePartsStorage.aspx", "PurchaseStorage", new object[] { list }, dates)));
                // Two receipt rows exist: the manual one and the purchase one.
                Assert.Equal(2, admin.DirectEvent(page + "SparePartsStorage.aspx", "sreStorageList.Read", dates)["data"].Count(r => (string)r["ATTACHMENT_ID"] == id));

                string demand = JsonConvert.SerializeObject(new[] { new { P_ID = id, SOURCE_ID = "XQ", ATTACHMENT_ID = id, ATTACHMENT_NUM = "2" } });
                // Issuing the demand of 2 leaves 7.
                Assert.Contains("出库成功", SiteClient.Messages(admin.DirectMethod(page + "SparePartsOutbound.aspx", "Outbound", new object[] { demand }, dates)));
                // A manual issue of 6 leaves 1.
                Assert.Contains("出库成功", SiteClient.Messages(admin.DirectMethod(page + "SparePartsOutbound.aspx", "ManuelAddSave", new object[] { JsonConvert.SerializeObject(new[] { new { ATTACHMENT_ID = id, OUTBOUND_NUM = "6" } }) }, dates)));
                // Issuing 2 more is refused because only 1 is in stock.
                Assert.Contains("库存不足", SiteClient.Messages(admin.DirectMethod(page + "SparePartsOutbound.aspx", "ManuelAddSave", new object[] { JsonConvert.SerializeObject(new[] { new { ATTACHMENT_ID = id, OUTBOUND_NUM = "2" } }) }, dates)));
                // 0 + 5 + 4 − 2 − 6 = 1, so the refused issue did not change stock.
                Assert.Equal(1m, Convert.ToDecimal(Value("select INVENTORY from EAM_ATTACHMENT_INFO where ATTACHMENT_ID=@id", new { id })));
                // A demand that has been issued no longer appears among open demands.
                Assert.DoesNotContain(id, admin.DirectEvent(page + "SparePartsOutbound.aspx", "sreOutDemand.Read", dates)["data"].ToString());
                // Only the two successful issues are recorded.
                Assert.Equal(2, admin.DirectEvent(page + "SparePartsOutbound.aspx", "sreOutboundList.Read", dates)["data"].Count(r => (string)r["ATTACHMENT_ID"] == id));
            }
            finally
            {
                // Clears every table the test touched, child rows before the part record.
                DbHelper.Execute("delete from EAM_ATTACHMENT_STORAGE where ATTACHMENT_ID=@id; delete from EAM_ATTACHMENT_OUTBOUND where ATTACHMENT_ID=@id; delete from EAM_ATTACHMENT_OUTDEMAND where P_ID=@id; delete from EAM_PURCHASE_LIST_DETAIL where PURCHASE_NO=@id; delete from EAM_PURCHASE_LIST where PURCHASE_NO=@id; delete from EAM_ATTACHMENT_INFO where ATTACHMENT_ID=@id", new { id });
            }
        }
    

        [Fact]
        public void PurchaseRequest_IsSavedWithItsLinesListedForItsUserAndForAllAndDeleted()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string id = "XQ" + New(), part = "BJ" + New(), page = "EAMS/SpareParts/", today = DateTime.Today.ToString("yyyy-MM-dd");
            DbHelper.Execute("insert into EAM_ATTACHMENT_INFO (ATTACHMENT_ID, ATTACHMENT_NO, ATTACHMENT_NAME) values (@part, @part, '密封圈')", new { part });
            try
            {
                // btnSave creates the request header under the given id.
                Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(page + "PurchaseApplicationEdit.aspx", "btnSave.Click", new { tfdDemandID = id, tfdDemandDSCR = "泵检修", dfdExpectDate = today })));
                // A Sync with action "create" adds one line for the part: tag P-101, quantity 3.
                admin.DirectEvent(page + "PurchaseApplicationEdit.aspx", "sreDetail.Sync", new { tfdDemandID = id, action = "create", data = JsonConvert.SerializeObject(new[] { new { ATTACHMENT_ID = part, DEVICE_TAG = "P-101", DEMAND_NUM = "3" } }) });
                // gpnlDemand_selected picks this request when detail lines are read.
                var dates = new { dfdStart = today, dfdEnd = today, gpnlDemand_selected = id };
                // The request shows in the current user's list and in the list of all requests.
                Assert.Contains(id, admin.DirectEvent(page + "MyPurchaseApplication.aspx", "sreDemand.Read", dates)["data"].ToString());
                Assert.Contains(id, admin.DirectEvent(page + "AllPurchaseApplication.aspx", "sreDemand.Read", dates)["data"].ToString());
                JToken line = admin.DirectEvent(page + "AllPurchaseApplication.aspx", "sreDetail.Read", dates)["data"].Single();
                // DEMAND_NUM reads back as decimal and is cut to int. The expected "P-101/3/0" is
                // tag, quantity and open status 0.
                Assert.Equal("P-101/3/0", line["DEVICE_TAG"] + "/" + Convert.ToInt32((decimal)line["DEMAND_NUM"]) + "/" + line["STATUS"]);
                admin.DirectMethod(page + "MyPurchaseApplication.aspx", "Delete", new object[] { id }, dates);
                // The union returns null only if neither the lines nor the header remain.
                Assert.Null(Value("select DEMAND_ID from EAM_ATTACHMENT_PUR_DETAIL where DEMAND_ID=@id union select DEMAND_ID from EAM_ATTACHMENT_PUR_DEMAND where DEMAND_ID=@id", new { id }));
            }
            finally
            {
                // Clears request lines, header and part even if the delete above failed.
                DbHelper.Execute("delete from EAM_ATTACHMENT_PUR_DETAIL where DEMAND_ID=@id; delete from EAM_ATTACHMENT_PUR_DEMAND where DEMAND_ID=@id; delete from EAM_ATTACHMENT_INFO where ATTACHMENT_ID=@part", new { id, part });
            }
        }

        [Fact]
        public void PurchaseList_SumsTheOpenLinesPerPartLocksThemIsExportedAndCancellingFreesThem()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string id = "XQ" + New(), part = "BJ" + New(), page = "EAMS/SpareParts/", today = DateTime.Today.ToString("yyyy-MM-dd");
            // One request with two open lines for the same part, quantities 2 and 5. The line ids
            // are the request id plus "a" and "b".
            DbHelper.Execute("insert into EAM_ATTACHMENT_INFO (ATTACHMENT_ID, ATTACHMENT_NO, ATTACHMENT_NAME, INVENTORY) values (@part, @part, '密封圈', 0); insert into EAM_ATTACHMENT_PUR_DEMAND (DEMAND_ID, CREATE_DATE) values (@id, now()); "
                + "insert into EAM_ATTACHMENT_PUR_DETAIL (P_ID, DEMAND_ID, ATTACHMENT_ID, DEVICE_TAG, DEMAND_NUM, STATUS) values (concat(@id, 'a'), @id, @part, 'P-101', 2, 0), (concat(@id, 'b'), @id, @part, 'P-102', 5, 0)", new { id, part });
            try
            {
                // Both line ids are selected as one comma-separated value.
                var fields = new { dfdStart = today, dfdEnd = today, gpnlDemand_selected = id + "a," + id + "b" };
                // Taking the lines into a purchase list succeeds once.
                Assert.Contains("添加成功", SiteClient.Messages(admin.DirectMethod(page + "PurchaseList.aspx", "AddPurchaseList", new object[0], fields)));
                // A second attempt on the same lines is refused because they are already taken.
                Assert.Contains("数据已经被修改", SiteClient.Messages(admin.DirectMethod(page + "PurchaseList.aspx", "AddPurchaseList", new object[0], fields)));
                // The purchase number is read from a line, which records the list it went into.
                string no = (string)Value("select PURCHASE_NO from EAM_ATTACHMENT_PUR_DETAIL where P_ID=concat(@id, 'a')", new { id });
                Assert.Contains(no, admin.DirectEvent(page + "PurchaseList.aspx", "srePurchaseList.Read", fields)["data"].ToString());
                // Lines for the same part are summed into one detail: 2 + 5 = 7.
                Assert.Equal(7m, Convert.ToDecimal(Value("select PURCHASE_NUM from EAM_PURCHASE_LIST_DETAIL where PURCHASE_NO=@no", new { no })));
                // GetDetails takes an object with purchaseNo and returns a string listing the
                // parts.
                Assert.Contains(part, (string)admin.DirectMethod(page + "PurchaseList.aspx", "GetDetails", new object[] { new { purchaseNo = no } })["result"]);
                // GetDetailsDetails narrows to one part and lists the request lines behind it,
                // including the P-102 line.
                Assert.Contains("P-102", (string)admin.DirectMethod(page + "PurchaseList.aspx", "GetDetailsDetails", new object[] { new { purchaseNo = no, attachmentId = part } })["result"]);
                // Raw posts the export event and keeps the raw response for reading.
                var xls = admin.Raw(page + "PurchaseList.aspx", new { __DirectEvent = "btnToExcel.Click", hdnPurchaseNo = no });
                // The file body is decoded as GB2312 and must contain the part name.
                Assert.Contains("密封圈", System.Text.Encoding.GetEncoding("GB2312").GetString(xls.Content.ReadAsByteArrayAsync().Result));
                // The response is sent as a download.
                Assert.Contains("attachment", xls.Content.Headers.ContentDisposition.ToString());

                // 已列入清单的申请及其明细不能删改
                Assert.Contains("已被采纳", SiteClient.Messages(admin.DirectMethod(page + "MyPurchaseApplication.aspx", "Delete", new object[] { id })));
                // A line already in a purchase list cannot be deleted from the request either.
                Assert.Contains("不能再删除", SiteClient.Messages(admin.DirectMethod(page + "PurchaseApplicationEdit.aspx", "DeleteDetail", new object[] { id + "a" }, new { tfdDemandID = id })));
                Assert.Equal("", (string)admin.DirectMethod(page + "PurchaseApplicationEdit.aspx", "ValidDetailStatus", new object[] { id + "a" })["result"]);

                // Cancelling the list succeeds once; a second cancel of the same number is
                // refused.
                Assert.Contains("撤销成功", SiteClient.Messages(admin.DirectMethod(page + "PurchaseList.aspx", "CancelPurchaseList", new object[] { no }, fields)));
                Assert.Contains("不能撤销", SiteClient.Messages(admin.DirectMethod(page + "PurchaseList.aspx", "CancelPurchaseList", new object[] { no }, fields)));
                // After the cancel both lines are open again and listed for selection.
                Assert.Equal(2, admin.DirectEvent(page + "PurchaseList.aspx", "sreDemand.Read", fields)["data"].Count(r => (string)r["DEMAND_ID"] == id));

                // 入库后，清单所含的申请明细成为出库需求
                admin.DirectMethod(page + "PurchaseList.aspx", "AddPurchaseList", new object[0], fields);
                // The lines are taken into a new list, so the number is read again.
                no = (string)Value("select PURCHASE_NO from EAM_ATTACHMENT_PUR_DETAIL where P_ID=concat(@id, 'a')", new { id });
                string list = JsonConvert.SerializeObject(new[] { new { PURCHASE_NO = no, ATTACHMENT_ID = part, PURCHASE_NUM = "7" } });
                // Receiving the full 7 on the new list returns the receipt-success wording.
                Assert.Contains("入库成功", SiteClient.Messages(admin.DirectMethod(page + "SparePartsStorage.aspx", "PurchaseStorage", new object[] { list }, new { hdnSelecedList = no })));
                // The receipt turns each request line of the list into its own issue demand, with
                // the request id as SOURCE_ID, so two demands appear.
                Assert.Equal(2, admin.DirectEvent(page + "SparePartsOutbound.aspx", "sreOutDemand.Read", fields)["data"].Count(r => (string)r["SOURCE_ID"] == id));
            }
            finally
            {
                // Purchase lists are found through their details, so lists go before details.
                // Storage, demands, request lines, header and part follow.
                DbHelper.Execute("delete from EAM_PURCHASE_LIST where PURCHASE_NO in (select PURCHASE_NO from EAM_PURCHASE_LIST_DETAIL where ATTACHMENT_ID=@part); delete from EAM_PURCHASE_LIST_DETAIL where ATTACHMENT_ID=@part; "
                    + "delete from EAM_ATTACHMENT_STORAGE where ATTACHMENT_ID=@part; delete from EAM_ATTACHMENT_OUTDEMAND where ATTACHMENT_ID=@part; delete from EAM_ATTACHMENT_PUR_DETAIL where DEMAND_ID=@id; delete from EAM_ATTACHMENT_PUR_DEMAND where DEMAND_ID=@id; delete from EAM_ATTACHMENT_INFO where ATTACHMENT_ID=@part", new { id, part });
            }
        }
    }
}
