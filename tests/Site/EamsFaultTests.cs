/*
 * Tests the equipment ledger, repair and care pages under FendeVelArchives and the fault and
 * latent hazard pages under Fault, through a signed-in SiteClient and DbHelper queries. Small
 * helpers build random keys, form dictionaries whose field names contain '$', one column of a
 * store reply, and the one-row JSON arrays that the delete methods take. AddEditDelete runs one
 * script against three flat lists. Most checks read several columns joined with concat, so a
 * single string assertion covers them all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALSAREL.Component.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>Equipment repairs and care (FendeVelArchives) and faults, latent hazards (Fault).</summary>
    public class EamsFaultTests
    {
        /// <summary>
        /// F prefixes the repair and care pages and T the fault pages; both end in a slash because
        /// page names are appended to them.
        /// </summary>
        private const string F = "EAMS/FendeVelArchives/", T = "EAMS/Fault/";

        private static string New(string prefix)
        {
            // The prefix plus 10 hex digits of a GUID's "N" form; the prefix shows which test made
            // a row.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        private static string Scalar(string sql, object param)
        {
            // Convert.ToString turns counts, years and concat results into text, so every
            // assertion compares strings. A null result becomes an empty string.
            return Convert.ToString(DbHelper.Scalar(sql, param));
        }

        /// <summary>Form fields given as name, value pairs (names such as a user control's fields).</summary>
        private static Dictionary<string, string> Form(params string[] pairs)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            // Entries are taken as alternating name and value. An odd count fails on the last
            // name, and a repeated name keeps its later value.
            for (int i = 0; i < pairs.Length; i += 2) form[pairs[i]] = pairs[i + 1];
            return form;
        }

        private static IEnumerable<string> Column(JObject answer, string column)
        {
            // A store read answers with its rows under "data"; missing cells come back as null.
            return answer["data"].Select(r => (string)r[column]);
        }

        private static string Rows(string key, string value)
        {
            // A JSON array holding one object with a single key, which is the shape the pages'
            // delete methods take.
            return JsonConvert.SerializeObject(new[] { new Dictionary<string, string> { { key, value } } });
        }

        /// <summary>List, add (a repeated key refused), edit and delete of a flat list kept by an add and an edit popup.</summary>
        private static void AddEditDelete(SiteClient admin, string list, string store, string add, string edit, string key, string name, string table)
        {
            string id = New("K");
            // Each call builds an hdnJson payload with the same key and a new name, so the second
            // add collides on the key alone.
            Func<string, object> json = n => new { hdnJson = JsonConvert.SerializeObject(new Dictionary<string, string> { { key, id }, { name, n } }) };
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(F + add, "btnSave.Click", json("新名"))));
            // The repeated key is refused with a message containing "重复".
            Assert.Contains("重复", SiteClient.Messages(admin.DirectEvent(F + add, "btnSave.Click", json("又一个"))));
            Assert.Contains("value=\"" + id + "\"", admin.Get(F + edit + id).Content.ReadAsStringAsync().Result);
            // CREATE_DATE is backdated so that the assertion after the edit can show the save
            // keeps the creation date instead of resetting it.
            DbHelper.Execute("update " + table + " set CREATE_DATE='2020-01-01' where " + key + "=@id", new { id });
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(F + edit + id, "btnSave.Click", json("改名"))));
            // The year is still the backdated one.
            Assert.Equal("2020", Scalar("select year(CREATE_DATE) from " + table + " where " + key + "=@id", new { id }));
            Assert.Contains(id, Column(admin.DirectEvent(F + list, store + ".Read"), key));
            Assert.Equal("改名", Scalar("select " + name + " from " + table + " where " + key + "=@id", new { id }));
            admin.DirectMethod(F + list, "Delete", new object[] { Rows(key, id) });
            // Scalar returns the count as text, so zero is compared as "0".
            Assert.Equal("0", Scalar("select count(*) from " + table + " where " + key + "=@id", new { id }));
        }

        [Fact]
        public void Categories_RepairTypes_CareTypes_AddEditListDelete()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            AddEditDelete(admin, "357DeviceClassification.aspx", "sreDeviceClassification", "FendeVelDeviceAddForm.aspx", "FendeVelDeviceEditForm.aspx?SORTID=", "SORT_ID", "SORT_NAME", "EAM_DEVICE_SORT");
            // The repair type list reads through a store that has the same name as the
            // classification list's store.
            AddEditDelete(admin, "DeviceRepairType.aspx", "sreDeviceClassification", "DeviceRepairTypeAddForm.aspx", "DeviceRepairTypeEditForm.aspx?REPAIRID=", "REPAIR_ID", "REPAIR_NAME", "EAMS_DEVICE_REPAIR_TYE");
            AddEditDelete(admin, "DeviceCareClassify.aspx", "sreDeviceCareClassify", "DeviceCareClassifyAddForm.aspx", "DeviceCareClassifyEditForm.aspx?CAREID=", "CARE_ID", "CARE_NAME", "EAMS_DEVICE_CARE_TYPE");
        }

        [Fact]
        public void DeviceLedger_AddEditParametersDelete()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string no = New("V");
            // Each combo is posted as both its value and its _text. The ledger stores the text, as
            // the SORT_NAME and DEVICE_CARE_TYPE check below shows.
            Func<string, object> add = n => new { hdnJson = JsonConvert.SerializeObject(new { DEVICE_NO = n, DEVICE_NAME = "风机" + n, SORT_ID = "PUMP" }), cbxClassification = "PUMP", cbxClassification_text = "各类泵(泵类)", cbxDeviceCareType = "C01", cbxDeviceCareType_text = "日常保养" };
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(F + "DeviceAddForm.aspx", "btnSave.Click", add(no))));
            // A second add with the same DEVICE_NO is refused.
            Assert.Contains("设备编码重复", SiteClient.Messages(admin.DirectEvent(F + "DeviceAddForm.aspx", "btnSave.Click", add(no))));
            string pid = Scalar("select P_ID from EAM_DEVICE_INFO where DEVICE_NO=@no", new { no });
            // A new device gets STATUS_NAME 1 along with the text names of its class and care
            // type.
            Assert.Equal("各类泵(泵类)/日常保养/1", Scalar("select concat(SORT_NAME,'/',DEVICE_CARE_TYPE,'/',STATUS_NAME) from EAM_DEVICE_INFO where P_ID=@pid", new { pid }));

            string edit = F + "DeviceEditForm.aspx?PID=" + pid;
            Assert.Contains("value=\"" + no + "\"", admin.Get(edit).Content.ReadAsStringAsync().Result);
            // The edit stores the major's text in MAJOR_NAME.
            admin.DirectEvent(edit, "btnSave.Click", new { hdnJson = JsonConvert.SerializeObject(new { P_ID = pid, DEVICE_NO = no, DEVICE_NAME = "改名", SORT_ID = "PUMP" }), cbxClassification = "PUMP", cbxClassification_text = "各类泵(泵类)", sbxDeviceMajor = "1", sbxDeviceMajor_text = "机械" });
            Assert.Equal("改名/机械", Scalar("select concat(DEVICE_NAME,'/',MAJOR_NAME) from EAM_DEVICE_INFO where P_ID=@pid", new { pid }));
            // Activating the parameter panel with class PUMP renders that class's fields,
            // PUMP_FLOW among them.
            Assert.Contains("PUMP_FLOW", (string)admin.DirectEvent(edit, "fpnlDevicePara.Activate", new { hdnPID = pid, hdnClassification = "PUMP" })["updates"]["fpnlDevicePara"]);
            // Parameter values are posted as one JSON object keyed by parameter code.
            admin.DirectEvent(edit, "Button1.Click", new { hdnPID = pid, hdnClassification = "PUMP", hdnParaJson = "{\"PUMP_FLOW\":\"12\",\"PUMP_MEDIUM\":\"风\"}" });
            // Values are read in PARA_P_ID order, so "12" before "风" also checks the order in
            // which the parameters were stored.
            Assert.Equal("12,风", string.Join(",", DbHelper.Query("select PARA_VALUE from EAM_DEVICE_PARA_VALUE where DEVICE_P_ID=@pid order by PARA_P_ID", new { pid }).Rows.Cast<System.Data.DataRow>().Select(r => r[0])));

            Assert.Contains(no, Column(admin.DirectEvent(F + "DeviceLedger.aspx", "sreDeviceLedger.Read"), "DEVICE_NO"));
            // The ledger deletes by DEVICE_NO.
            admin.DirectMethod(F + "DeviceLedger.aspx", "Delete", new object[] { Rows("DEVICE_NO", no) });
            Assert.Equal("0", Scalar("select count(*) from EAM_DEVICE_INFO where DEVICE_NO=@no", new { no }));
        }

        [Fact]
        public void RepairRequests_AddEditComplete_MovesToHistory()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string no = New("R");
            // The device is chosen by number with its name as text, and the remark field is
            // cbxREMARK.
            Func<string, JObject> add = remark => admin.DirectEvent(F + "DeviceRepairApplyAddForm.aspx", "btnSave.Click", new { DeviceName = no, DeviceName_text = "泵" + no, cbxClassification = "R01", cbxClassification_text = "机械维修", cbxRepairLevel = "一般", cbxRepairLevel_text = "一般", cbxREMARK = remark });
            Assert.Contains("保存成功", SiteClient.Messages(add("")));
            string guid = Scalar("select GUID_ID from EAMS_DEVICE_REPAIR_APPLY where DEVICE_NO=@no", new { no });
            // An empty remark is stored as "无".
            Assert.Equal("机械维修/无", Scalar("select concat(REPAIR_TYPE,'/',REMARK) from EAMS_DEVICE_REPAIR_APPLY where GUID_ID=@guid", new { guid }));

            string edit = F + "DeviceRepairApplyEditForm.aspx?GUIDID=" + guid;
            Assert.Contains("value=\"" + guid + "\"", admin.Get(edit).Content.ReadAsStringAsync().Result);
            // Both dates are backdated so that the edit's effect on each one can be told apart.
            DbHelper.Execute("update EAMS_DEVICE_REPAIR_APPLY set CREATE_DATE='2020-01-01', MODIFY_DATE='2020-01-01' where GUID_ID=@guid", new { guid });
            admin.DirectEvent(edit, "btnSave.Click", new { hdnJson = JsonConvert.SerializeObject(new { DEVICE_NO = no, DEVICE_NAME = "泵" + no, REMARK = "漏油" }), hdnPID = guid, cbxClassification = "R02", cbxClassification_text = "电气维修", cbxRepairLevel = "紧急", cbxRepairLevel_text = "紧急" });
            Assert.Equal("电气维修/紧急/漏油", Scalar("select concat(REPAIR_TYPE,'/',REPAIR_LEVEL,'/',REMARK) from EAMS_DEVICE_REPAIR_APPLY where GUID_ID=@guid", new { guid }));
            // The edit keeps CREATE_DATE but sets MODIFY_DATE to the current time.
            Assert.Equal("2020/" + DateTime.Now.Year, Scalar("select concat(year(CREATE_DATE),'/',year(MODIFY_DATE)) from EAMS_DEVICE_REPAIR_APPLY where GUID_ID=@guid", new { guid }));
            Assert.Contains(guid, Column(admin.DirectEvent(F + "DeviceRepairApply.aspx", "sreDeviceClassification.Read"), "GUID_ID"));

            // completing a request writes its history record and removes the request
            admin.DirectMethod(F + "DeviceRepairPerson.aspx", "CompleteDeviceRepairPerson", new object[] { guid });
            Assert.Equal("0", Scalar("select count(*) from EAMS_DEVICE_REPAIR_APPLY where GUID_ID=@guid", new { guid }));
            Assert.Contains(no, Column(admin.DirectEvent(F + "DeviceRepairRecord.aspx", "sreDeviceClassification.Read"), "DEVICE_NO"));
            // The history row carries the edited type, level and remark, with ENABLE 1.
            Assert.Equal("电气维修/紧急/漏油/1", Scalar("select concat(REPAIR_TYPE,'/',REPAIR_LEVEL,'/',REMARK,'/',ENABLE) from EAMS_DEVICE_REPAIR_RECORD where DEVICE_NO=@no", new { no }));

            // A second request, used to test a plain delete; its GUID is read again because the
            // first request no longer exists.
            add("");
            guid = Scalar("select GUID_ID from EAMS_DEVICE_REPAIR_APPLY where DEVICE_NO=@no", new { no });
            admin.DirectMethod(F + "DeviceRepairApply.aspx", "Delete", new object[] { Rows("GUID_ID", guid) });
            Assert.Equal("0", Scalar("select count(*) from EAMS_DEVICE_REPAIR_APPLY where DEVICE_NO=@no", new { no }));
        }

        [Fact]
        public void CarePlans_GenerateTasksByCycle_CompleteWritesHistory()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string no = New("C");
            // The payload sends the device both inside hdnJson and as text fields; the care cycle
            // comes from the gap between LAST_DATE and NEXT_DATE.
            Func<string, string, object> plan = (last, next) => new { hdnJson = JsonConvert.SerializeObject(new { DEVICE_NO = no, DEVICE_NAME = "泵" + no, LAST_DATE = last, NEXT_DATE = next }), txtDeviceNo = no, txtDeviceName = "泵" + no, cbxClassification = "C01", cbxClassification_text = "日常保养" };
            // The first dates are 10 days apart; the edit below widens the gap to 30, and the task
            // must take the edited value.
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(F + "DeviceCarePlanAddForm.aspx", "btnSave.Click", plan("2026-01-01", "2026-01-11"))));
            string guid = Scalar("select GUID_ID from EAMS_DEVICE_CARE_PLAN where DEVICE_NO=@no", new { no });
            string edit = F + "DeviceCarePlanEditForm.aspx?CAREID=" + guid;
            Assert.Contains("value=\"" + no + "\"", admin.Get(edit).Content.ReadAsStringAsync().Result);
            admin.DirectEvent(edit, "btnSave.Click", new { hdnJson = JsonConvert.SerializeObject(new { DEVICE_NO = no, DEVICE_NAME = "泵" + no, LAST_DATE = "2026-01-01", NEXT_DATE = "2026-01-31" }), hdnGUID = guid, cbxClassification = "C01", cbxClassification_text = "日常保养" });
            Assert.Contains(guid, Column(admin.DirectEvent(F + "DeviceCarePlan.aspx", "sreDeviceCareClassify.Read"), "GUID_ID"));

            // every read of the task list generates the missing tasks, once, with the plan's cycle in days
            admin.DirectEvent(F + "DeviceCareTask.aspx", "sreDeviceLedger.Read");
            // A second read must not add another task; Single fails if the device now has two.
            JToken task = admin.DirectEvent(F + "DeviceCareTask.aspx", "sreDeviceLedger.Read")["data"].Single(r => (string)r["DEVICE_NO"] == no);
            // 30 is the day gap between the edited plan's two dates, and the care type is stored
            // as text.
            Assert.Equal("30/日常保养", (string)task["DEVICE_CARE_CYCLE"] + "/" + (string)task["DEVICE_CARE_TYPE"]);
            string id = (string)task["GUID_ID"];

            // CompleteDevice takes the task's GUID and the device number.
            admin.DirectMethod(F + "DeviceCareTask.aspx", "CompleteDevice", new object[] { id, no });
            // Completing moves the task's NEXT_DATE to today plus the 30-day cycle, whatever its
            // earlier due date was.
            Assert.Equal(DateTime.Today.AddDays(30).ToString("yyyy-MM-dd"), Scalar("select date_format(NEXT_DATE,'%Y-%m-%d') from EAMS_DEVICE_CARE_TASK where GUID_ID=@id", new { id }));
            Assert.Contains(no, Column(admin.DirectEvent(F + "DeviceCareRecord.aspx", "sreDeviceLedger.Read"), "DEVICE_NO"));
            // The history row keeps the cycle and the due date the task had before completion,
            // which came from the plan's edited NEXT_DATE.
            Assert.Equal("30/2026-01-31", Scalar("select concat(DEVICE_CARE_CYCLE,'/',NEXT_DATE) from EAMS_DEVICE_CARE_RECORD where DEVICE_NO=@no", new { no }));

            admin.DirectMethod(F + "DeviceCarePlan.aspx", "Delete", new object[] { Rows("GUID_ID", guid) });
            Assert.Equal("0", Scalar("select count(*) from EAMS_DEVICE_CARE_PLAN where GUID_ID=@guid", new { guid }));
        }

        [Fact]
        public void CareTasks_AddEditDelete()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string no = New("K");
            // The add form takes plain field names: cycle 7, warning 2, and two dates in
            // DateField4 and DateField5.
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(F + "DeviceCareTaskAddForm.aspx", "btnSave.Click", new { txtDeviceNo = no, txtDeviceName = "泵", cbxClassification = "泵类", cbxDeviceCareType = "C02", cbxDeviceCareType_text = "一级保养", txtINSPECTION_CARE_CYCLE = "7", DateField4 = "2026-02-01", DateField5 = "2026-02-08", txtWARN_DATE = "2" })));
            string id = Scalar("select GUID_ID from EAMS_DEVICE_CARE_TASK where DEVICE_NO=@no", new { no });
            string edit = F + "DeviceCareTaskEditForm.aspx?CAREID=" + id;
            Assert.Contains("value=\"" + id + "\"", admin.Get(edit).Content.ReadAsStringAsync().Result);
            // The edit reads the cycle from hdnJson and the care type from the combo text.
            admin.DirectEvent(edit, "btnSave.Click", new { hdnJson = JsonConvert.SerializeObject(new { GUID_ID = id, DEVICE_NO = no, DEVICE_CARE_CYCLE = "14" }), cbxDeviceCareType = "C01", cbxDeviceCareType_text = "日常保养" });
            // The edit leaves ENABLE at 1.
            Assert.Equal("14/日常保养/1", Scalar("select concat(DEVICE_CARE_CYCLE,'/',DEVICE_CARE_TYPE,'/',ENABLE) from EAMS_DEVICE_CARE_TASK where GUID_ID=@id", new { id }));
            admin.DirectMethod(F + "DeviceCareTask.aspx", "Delete", new object[] { Rows("GUID_ID", id) });
            Assert.Equal("0", Scalar("select count(*) from EAMS_DEVICE_CARE_TASK where GUID_ID=@id", new { id }));
        }

        [Fact]
        public void FaultCategories_AddEditReorderDelete()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string parent = New("P"), a = New("A"), b = New("B");
            // The parent is added under "FAULT", then a and b under the parent; the page's ID
            // query names the parent of each new category.
            foreach (string[] s in new[] { new[] { parent, "FAULT" }, new[] { a, parent }, new[] { b, parent } })
                Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(T + "FaultHazardClassAdd.aspx?ID=" + s[1] + "&NAME=x", "btnHazardClassAddSave.Click", new { SORT_ID = s[0], SORT_NAME = "类" + s[0] })));
            admin.DirectEvent(T + "FaultHazardClassEdit.aspx?ID=" + a, "btnHazardClassEditSave.Click", new { SORT_ID = a, SORT_NAME = "改名", SORT_DSCR = "说明" });
            // RefreshMenu returns the category menu as text, which must carry the new name.
            Assert.Contains("改名", (string)admin.DirectMethod(T + "FaultHazardClassManage.aspx", "RefreshMenu", null)["result"]);

            // b dropped before a: the siblings are renumbered 1, 2
            Func<string, int> seq = id => Convert.ToInt32(DbHelper.Scalar("select SEQ from EAM_FAULT_SORT where SORT_ID=@id", new { id }));
            // Arguments: the moved node, the target, the drop position, the parent, then the SEQ
            // of the moved node and of the target. Dropping b before a gives b 1 and a 2.
            Assert.True((bool)admin.DirectMethod(T + "FaultHazardClassManage.aspx", "ChangeSeq", new object[] { b, a, "before", parent, seq(b), seq(a) })["result"]);
            Assert.Equal("1,2", seq(b) + "," + seq(a));
            // "append" moves a under b, with 0 given for the target's SEQ.
            Assert.True((bool)admin.DirectMethod(T + "FaultHazardClassManage.aspx", "ChangeSeq", new object[] { a, b, "append", parent, seq(a), 0 })["result"]);
            Assert.Equal(b, Scalar("select PARENT_ID from EAM_FAULT_SORT where SORT_ID=@a", new { a }));

            // 删除 refuses a category with children, and its confirmation promises no more
            Assert.DoesNotContain("及其下级分类", admin.Get(T + "FaultHazardClassManage.aspx").Content.ReadAsStringAsync().Result);
            // DeleteFaultySort refuses a category that has children, with a message containing
            // "关联".
            Assert.Contains("关联", SiteClient.Messages(admin.DirectMethod(T + "FaultHazardClassManage.aspx", "DeleteFaultySort", new object[] { Rows("SORT_ID", parent) })));
            // DeleteFaultSort takes the bare id and removes the parent along with a and b below
            // it, which the count of zero shows.
            admin.DirectMethod(T + "FaultHazardClassManage.aspx", "DeleteFaultSort", new object[] { parent });
            Assert.Equal("0", Scalar("select count(*) from EAM_FAULT_SORT where SORT_ID in (@parent,@a,@b)", new { parent, a, b }));
        }

        [Fact]
        public void FaultCodes_PerDeviceCategory_AddEditDelete()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string name = New("故障");
            // The SORT_ID in the query string files the code under PUMP; the form does not send
            // it.
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectEvent(T + "FaultEncodeAdd.aspx?SORT_ID=PUMP", "btnEncodeAddSave.Click", new { FAULTY_NAME = name, FAULTY_LEVEL = "2", FAULTY_DSCR = "描述", SEQ = "3" })));
            string pid = Scalar("select P_ID from EAM_FAULT where FAULTY_NAME=@name", new { name });
            // A tree node selecting PUMP, in the same shape the page's tree posts.
            string pump = JsonConvert.SerializeObject(new { id = "PUMP", SORT_ID = "PUMP" });
            Assert.Contains(name, Column(admin.DirectEvent(T + "FaultEncodeManage.aspx", "storeFaultEncode.Read", new { tpnlDeviceType_selected = pump }), "FAULTY_NAME"));
            Assert.Contains("value=\"" + name + "\"", admin.Get(T + "FaultEncodeEdit.aspx?P_ID=" + pid).Content.ReadAsStringAsync().Result);
            admin.DirectEvent(T + "FaultEncodeEdit.aspx?P_ID=" + pid, "btnEncodeEditSave.Click", new { P_ID = pid, FAULTY_NAME = name, FAULTY_LEVEL = "1", FAULTY_REASON = "磨损", SEQ = "4" });
            // The edit keeps SORT_ID PUMP.
            Assert.Equal("1/磨损/PUMP", Scalar("select concat(FAULTY_LEVEL,'/',FAULTY_REASON,'/',SORT_ID) from EAM_FAULT where P_ID=@pid", new { pid }));
            // a code that a record uses is kept
            DbHelper.Execute("insert into EAM_FAULT_RECORD (P_ID, FAULTY_ID) values (@pid, @pid)", new { pid });
            Assert.Contains("关联", SiteClient.Messages(admin.DirectMethod(T + "FaultEncodeManage.aspx", "DeleteFaulty", new object[] { Rows("P_ID", pid) })));
            DbHelper.Execute("delete from EAM_FAULT_RECORD where P_ID=@pid", new { pid });
            // Once the record is gone, the same delete succeeds.
            Assert.Contains("删除成功", SiteClient.Messages(admin.DirectMethod(T + "FaultEncodeManage.aspx", "DeleteFaulty", new object[] { Rows("P_ID", pid) })));
            Assert.Equal("0", Scalar("select count(*) from EAM_FAULT where P_ID=@pid", new { pid }));
        }

        /// <summary>A fault (category FAULT_MECH) or latent hazard (HAZARD) of device PUMP-like device no, through the add page with the device picker.</summary>
        private static string AddRecord(SiteClient admin, string page, string sort, string no)
        {
            // The device picker sends the name as its value and the number as its text. The fault
            // code is sent as an id and a name, with state 0.
            JObject answer = admin.Post(T + page + "?SORT_ID=" + sort, Form("__DirectEvent", "btnDangerSave.Click", "wucChooseDevice$cbxDeviceId", "泵" + no, "wucChooseDevice$cbxDeviceId_text", no,
                "cbxFAULTY_ID", "FE20260100001", "cbxFAULTY_ID_text", "泵体振动", "dateSTART_DATE", "2026-03-01", "dateEND_DATE", "2026-03-02", "dateHANDLE_DATE", "2026-03-02",
                "txtFAULTY_DSCR", "振动", "txtHANDLE_USER", "张三", "cbxState", "0"));
            Assert.Contains("保存成功", SiteClient.Messages(answer));
            // The record is found by device and category, so each test adds at most one record per
            // category for a device.
            return Scalar("select P_ID from EAM_FAULT_RECORD where DEVICE_ID=@no and SORT_ID=@sort", new { no, sort });
        }

        [Fact]
        public void FaultRecords_AddEditRepairRequestDelete()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string no = New("F");
            // A ledger device of class PUMP, so choosing it lists the PUMP fault codes.
            DbHelper.Execute("insert into EAM_DEVICE_INFO (P_ID, DEVICE_NO, DEVICE_NAME, SORT_ID) values (@no, @no, @name, 'PUMP')", new { no, name = "泵" + no });
            // choosing the device lists the fault codes of its category
            JObject chosen = admin.Post(T + "FaultAdd.aspx?SORT_ID=FAULT_MECH", Form("__DirectEvent", "cbxDeviceId.Select", "wucChooseDevice$cbxDeviceId", "泵" + no, "wucChooseDevice$cbxDeviceId_text", no));
            Assert.Contains("泵体振动", chosen["updates"].ToString());
            // One fault and one latent hazard for the same device, so the lists below can be shown
            // to keep them apart.
            string pid = AddRecord(admin, "FaultAdd.aspx", "FAULT_MECH", no), latent = AddRecord(admin, "FaultyManage_Latent_Add.aspx", "HAZARD", no);

            string list = T + "FaultManagement.aspx";
            // The fault list for the device holds only the fault record, not the latent hazard.
            Assert.Equal(new[] { pid }, Column(admin.DirectEvent(list, "storeFaultRecord.Read", new { hdnDeviceID = no }), "P_ID"));
            string edit = T + "FaultEditPage.aspx?P_ID=" + pid + "&DeviceID=" + no;
            string shown = admin.Get(edit).Content.ReadAsStringAsync().Result;
            Assert.Contains("振动", shown);
            // The edit page renders the stored state 0 as the selected option.
            Assert.Contains("<option value=\"0\" selected=\"selected\">", shown);
            admin.DirectEvent(edit, "btnDangerSave.Click", new { hdnPId = pid, hdnDeviceID = no, cbxFAULTY_ID = "FE20260100001", cbxFAULTY_ID_text = "泵体振动", dateSTART_DATE = "2026-03-01", dateEND_DATE = "2026-03-05", dateHANDLE_DATE = "2026-03-05", txtFAULTY_HANDLE = "更换轴承", txtHANDLE_USER = "李四", cbxState = "1" });
            Assert.Equal("李四/更换轴承/1/" + no, Scalar("select concat(HANDLE_USER,'/',FAULTY_HANDLE,'/',STATUS,'/',DEVICE_ID) from EAM_FAULT_RECORD where P_ID=@pid", new { pid }));

            // RepairRequest takes the record id and reads the device from the extra hdnDeviceID
            // field. It writes an EAM_REPAIR_ORDER row with STATUS 0 keyed by RECORD_ID.
            Assert.Contains("提交成功", SiteClient.Messages(admin.DirectMethod(list, "RepairRequest", new object[] { pid }, new { hdnDeviceID = no })));
            Assert.Equal(no + "/0", Scalar("select concat(DEVICE_ID,'/',STATUS) from EAM_REPAIR_ORDER where RECORD_ID=@pid", new { pid }));
            admin.DirectMethod(list, "DeleteFaultyRecord", new object[] { Rows("P_ID", pid) });
            Assert.Equal("0", Scalar("select count(*) from EAM_FAULT_RECORD where P_ID=@pid", new { pid }));
            // Deleting the fault leaves the latent hazard of the same device in place.
            Assert.Equal("1", Scalar("select count(*) from EAM_FAULT_RECORD where P_ID=@latent", new { latent }));
        }

        [Fact]
        public void LatentHazards_AddListEdit_KeepsTheEditedValues()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string no = New("H");
            DbHelper.Execute("insert into EAM_DEVICE_INFO (P_ID, DEVICE_NO, DEVICE_NAME, SORT_ID) values (@no, @no, @name, 'PUMP')", new { no, name = "泵" + no });
            string pid = AddRecord(admin, "FaultyManage_Latent_Add.aspx", "HAZARD", no);
            string list = T + "FaultyManage_Latent.aspx";
            // The list page's HTML already shows the device's name.
            Assert.Contains("泵" + no, admin.Get(list).Content.ReadAsStringAsync().Result);
            Assert.Equal(new[] { pid }, Column(admin.DirectEvent(list, "storeDanger.Read", new { hdnDeviceID = no }), "P_ID"));
            // The fault list does not show a latent hazard.
            Assert.Empty(Column(admin.DirectEvent(T + "FaultManagement.aspx", "storeFaultRecord.Read", new { hdnDeviceID = no }), "P_ID"));

            // the save request keeps what was posted: state, category (its value, not its text) and remark
            string edit = T + "FaultLatentEditPage.aspx?DeviceID=" + no + "&P_ID=" + pid;
            Assert.Contains("value=\"" + pid + "\"", admin.Get(edit).Content.ReadAsStringAsync().Result);
            // The edit posts its own category, device and state combos, each as a value and a
            // text.
            admin.DirectEvent(edit, "btnEditDangerSave.Click", new { cbxSORT_ID = "HAZARD_LEAK", cbxSORT_ID_text = "泄漏隐患", cbxFAULTY_ID = "FE20260100001", cbxDEVICE = no, cbxDEVICE_text = "泵" + no, dateSTART_DATE = "2026-03-01", dateEND_DATE = "2026-03-09", dateHANDLE_DATE = "2026-03-09", cbxState = "1", txtHANDLE_USER = "王五", txtREMARK = "已整改" });
            // SORT_ID is stored as the combo's value, not its text, and the other posted values
            // are kept as sent.
            Assert.Equal("HAZARD_LEAK/1/王五/已整改", Scalar("select concat(SORT_ID,'/',STATUS,'/',HANDLE_USER,'/',REMARK) from EAM_FAULT_RECORD where P_ID=@pid", new { pid }));
            admin.DirectMethod(list, "DeleteFaultyRecord", new object[] { Rows("P_ID", pid) });
            Assert.Equal("0", Scalar("select count(*) from EAM_FAULT_RECORD where P_ID=@pid", new { pid }));
        }
    }
}
