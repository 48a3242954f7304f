/*
 * Manages the device care task list: loading it, deleting tasks and marking a task complete. Each
 * store read first calls AddDeviceCareTask and then binds the result of GetDeviceCareTasks to the
 * grid. Delete removes the selected rows by GUID_ID. CompleteDevice copies the task found by PID
 * into a new care record. Only after that record is stored does it delete the task, compute new
 * last and next dates from today and the care cycle, and reload the grid.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FendeVelEAMS;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class DeviceCareTask : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
            }
        }

        protected void LoadDeviceLedger(object sender, StoreReadDataEventArgs e)
        {
            bllDevice blldevice = new bllDevice();
            // AddDeviceCareTask runs before the query on every load and reload, so whatever it
            // writes is included in the rows bound below.
            blldevice.AddDeviceCareTask();
            System.Data.DataTable dt = blldevice.GetDeviceCareTasks();
            Store gpnlStore = this.gpnlDeviceCareTask.GetStore();
            gpnlStore.DataSource = dt;
            gpnlStore.DataBind();
        }

        [DirectMethod]
        public void Delete(String Values)
        {
            bllDevice blldevice = new bllDevice();
            //批量删除
            Dictionary<string, string>[] list = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            // An empty selection returns with no message and no reload.
            if (list.Count() == 0)
                return;
            foreach (Dictionary<string, string> item in list)
            {
                // Each selected row must carry GUID_ID; a missing key throws and stops the
                // remaining deletions.
                blldevice.DeleteDeviceCareTasks(item["GUID_ID"]);
            }
            //提示信息
            ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "删除成功");

            this.gpnlDeviceCareTask.GetStore().Reload();
        }

        [DirectMethod]
        public void CompleteDevice(String PID, String device_no)
        {
            bllDevice blldevice = new bllDevice();
            // All record fields are copied from the first row only, so dt must hold at least one
            // row for PID or the Rows[0] access throws.
            DataTable dt = blldevice.GetDeviceTasks(PID);
            EAMS_DEVICE_CARE_RECORD record = new EAMS_DEVICE_CARE_RECORD();
            record.GUID_ID = CommonHelper.GetGuid;
            record.DEVICE_NO = device_no;
            record.DEVICE_NAME = dt.Rows[0]["DEVICE_NAME"].ToString();
            record.DEVICE_TYPE = dt.Rows[0]["DEVICE_TYPE"].ToString();
            record.DEVICE_CARE_TYPE = dt.Rows[0]["DEVICE_CARE_TYPE"].ToString();
            // An empty care cycle is stored as "0". Because the cycle is converted to days below,
            // a cycle of "0" makes the new NEXT_DATE equal to today.
            if (dt.Rows[0]["DEVICE_CARE_CYCLE"].ToString() == "")
            {
                record.DEVICE_CARE_CYCLE = "0";
            }
            else
            {
                record.DEVICE_CARE_CYCLE = dt.Rows[0]["DEVICE_CARE_CYCLE"].ToString();
            }
            // LAST_DATE and NEXT_DATE are parsed from their string form with Convert.ToDateTime,
            // which throws FormatException on empty or unparsable text before anything is saved.
            record.LAST_DATE = Convert.ToDateTime(dt.Rows[0]["LAST_DATE"].ToString());
            record.NEXT_DATE = Convert.ToDateTime(dt.Rows[0]["NEXT_DATE"].ToString());
            record.WARN_DATE = dt.Rows[0]["WARN_DATE"].ToString();
            record.CREATE_USER = new LoginUserInfo().UserID;
            record.CREATE_DATE = DateTime.Now;
            record.ENABLE = dt.Rows[0]["ENABLE"].ToString();
            // The task is deleted and rescheduled only when the record insert returns something
            // other than -1. On failure, the task is left unchanged and the grid is not reloaded.
            if (blldevice.CompleteDeviceCareTask(record) != -1)
            {
                blldevice.DeleteDeviceTask(PID);
                DateTime LAST_DATE = Convert.ToDateTime(DateTime.Now);
                // The next date is today plus the cycle in days. For example, a cycle of "30"
                // completed on January 1 gives a NEXT_DATE of January 31.
                DateTime NEXT_DATE = Convert.ToDateTime(DateTime.Now.AddDays(Convert.ToDouble(record.DEVICE_CARE_CYCLE)));
                blldevice.UpdateDeviceCareTaskInfo(PID, LAST_DATE, NEXT_DATE);
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>完成成功！</font>");
                this.gpnlDeviceCareTask.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>完成失败！</font>");
            }
        }
    }
    public partial class DeviceCareTask
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnDeviceClassification;
        protected global::Ext.Net.Hidden hdnDepartment;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpnlDeviceCareTask;
        protected global::Ext.Net.Store sreDeviceLedger;
        protected global::Ext.Net.Model mdlDeviceLedger;
    }
}
