using System;
using System.Linq;
using ALSAREL.Component.Data;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>EAMS overhaul plans, spare parts, device status and start/stop records (EB-24 to EB-40).</summary>
    public class EamsPlanTests
    {
        private const string Working = "EAMS/Working/";

        private static string New()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        private static object Value(string sql, object param = null)
        {
            return DbHelper.Scalar(sql, param);
        }

        /// <summary>A device of its own; removed with its records by the returned action.</summary>
        private static Action Device(string device)
        {
            DbHelper.Execute("insert into EAM_DEVICE_INFO (P_ID, DEVICE_NO, DEVICE_NAME) values (@device, @device, '测试泵')", new { device });
            return () => DbHelper.Execute("delete from EAM_DEVICE_RUNNING_RECORD where DEVICE_ID=@device; delete from EAM_DEVICE_INSTALL_TEST where DEVICE_ID=@device; delete from EAM_DEVICE_INFO where P_ID=@device", new { device });
        }

        [Fact]
        public void Equipment_IsSavedUnderItsTrimmedUpperCaseIdAndDeleted()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string id = "eq" + New();
            Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(Working + "EquipManage.aspx", "SaveEquip", new object[0], new { txtEquipId = " " + id + " ", txtEquipName = "常减压" })));
            Assert.Equal("常减压", Value("select EQ_NAME from EAM_EQUIP_INFO where EQ_ID=@id", new { id = id.ToUpper() }));
            Assert.Contains("删除成功", SiteClient.Messages(admin.DirectMethod(Working + "EquipManage.aspx", "DeleteEquip", new object[0], new { gpnlEquip_selected = id.ToUpper() })));
            Assert.Null(Value("select EQ_ID from EAM_EQUIP_INFO where EQ_ID=@id", new { id }));
        }

        [Fact]
        public void EquipmentStartStop_StatusFollowsTheLatestRecordAndTheNextTypeIsPreselected()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string id = "EQ" + New(), page = Working + "EquipManageStartStop.aspx";
            admin.DirectMethod(page, "SaveEquip", new object[0], new { txtEquipId = id, txtEquipName = "装置" });
            try
            {
                Assert.Contains("value=\"1\" selected", admin.DirectMethod(page, "Add", new object[] { id }, new { hdnEquipId = id })["updates"]["sbxType"].ToString());
                admin.DirectMethod(page, "Save", new object[0], new { hdnEquipId = id, hdnEquipName = "装置", sbxType = "1", dfPlanDate = "2026-03-01", dfActualDate = "2026-03-01", txtReason = "开车", txtPid = "" });
                admin.DirectMethod(page, "Save", new object[0], new { hdnEquipId = id, hdnEquipName = "装置", sbxType = "0", dfPlanDate = "2026-03-05", dfActualDate = "2026-03-06", txtReason = "检修", txtPid = "" });
                Assert.Equal("0", Value("select STATUS from EAM_EQUIP_INFO where EQ_ID=@id", new { id }));
                JToken records = admin.DirectEvent(page, "sreEquipDetail.Read", new { hdnEquipId = id })["data"];
                Assert.Equal(2, records.Count());
                admin.DirectMethod(page, "Delete", new object[] { (string)records.First["P_ID"] }, new { hdnEquipId = id });
                Assert.Equal("1", Value("select STATUS from EAM_EQUIP_INFO where EQ_ID=@id", new { id }));
            }
            finally
            {
                admin.DirectMethod(page, "DeleteEquip", new object[] { id });
            }
            Assert.Null(Value("select EQ_ID from EAM_EQUIP_RUNNING_RECORD where EQ_ID=@id", new { id }));
        }

        [Fact]
        public void DeviceStartStop_IsRecordedWithAReasonAndSetsTheRunningStatus()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string device = "DV" + New(), page = Working + "EquipStartStop.aspx";
            Action clear = Device(device);
            try
            {
                Assert.Contains("故障停机", admin.DirectEvent(page, "sreDeviceStartStopReason.Read").ToString());
                admin.DirectMethod(page, "Add", new object[0], new { hdnEquipId = device });
                Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(page, "Save", new object[0],
                    new { hdnEquipId = device, txtDeviceNo = device, txtDeviceName = "测试泵", sbxType = "0", dfPlanDate = "2026-03-01", dfActualDate = "2026-03-02", sbxReason = "故障停机", txtPid = "" })));
                Assert.Equal("0", Value("select RUNNING_STATUS from EAM_DEVICE_INFO where P_ID=@device", new { device }));
                JToken record = admin.DirectEvent(page, "sreEquipDetail.Read", new { hdnEquipId = device })["data"].Single();
                Assert.Equal("故障停机", (string)record["REASON"]);
                Assert.Contains(device, admin.DirectEvent(page, "sreEquip.Read").ToString());
            }
            finally
            {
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
                var form = new { hdnEquipId = device, txtDeviceNo = device, txtDeviceName = "测试泵", cbxType = "1", dfStartDate = "2026-03-01", dfEndDate = "2026-03-03", txtReason = "基础安装", txtPid = "" };
                Assert.Contains("保存成功", SiteClient.Messages(admin.DirectMethod(page, "Save", new object[0], form)));
                string pid = (string)admin.DirectEvent(page, "sreEquipDetail.Read", new { hdnEquipId = device })["data"].Single()["P_ID"];
                admin.DirectMethod(page, "Save", new object[0], new { hdnEquipId = device, txtDeviceNo = device, txtDeviceName = "测试泵", cbxType = "2", dfStartDate = "2026-03-04", dfEndDate = "2026-03-05", txtReason = "单机调试", txtPid = pid });
                Assert.Equal("单机调试", Value("select REASON from EAM_DEVICE_INSTALL_TEST where P_ID=@pid", new { pid }));
                Assert.Contains("删除成功", SiteClient.Messages(admin.DirectMethod(page, "Delete", new object[] { pid }, new { hdnEquipId = device })));
                Assert.Null(Value("select P_ID from EAM_DEVICE_INSTALL_TEST where P_ID=@pid", new { pid }));
            }
            finally
            {
                clear();
            }
        }
    }
}
