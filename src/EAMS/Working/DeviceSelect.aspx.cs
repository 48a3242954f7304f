/*
 * Lets the user pick devices to add to one status-change apply. On first load it copies the
 * APPLY_ID and APPLY_NAME query values into hidden fields and fills the device-classification and
 * department trees. The grid's read handler binds every row from bll.InitEquip. The client then
 * calls AddDeviceSelect with the checked rows as JSON. That method builds one apply header plus
 * one record per row and hands them to bll.AddDeviceSelect. Both the header and the records take
 * their ids from the hidden fields, so the first load must have run before that call.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using DotNetCode = ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.EAMS.Working
{
    public partial class DeviceSelect : PageBase
    {
        /// <summary>
        /// One business object per page instance, shared by the read handler and the direct method.
        /// </summary>
        bllWorking bll = new bllWorking();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first load reads the query string; later direct calls read the values back
            // from the hidden fields.
            if (!Page.IsPostBack)
            {
                this.hidApplyId.Text = Request.QueryString["APPLY_ID"].ToString();
                this.hidApplyName.Text = Request.QueryString["APPLY_NAME"].ToString();

                InitDeviceClassification();
                InitDepartment();
            }
        }

        private void InitDepartment()
        {
            bllDeviceClassification myb = new bllDeviceClassification();
            myb.InitDepartmentTree(this.tpnlInstitution.Root);
        }

        private void InitDeviceClassification()
        {
            bllDeviceClassification myb = new bllDeviceClassification();
            myb.InitDeviceClassificationTree(this.tpnlDeviceClassification.Root);
        }

        protected void InitAllDevice(object sender, StoreReadDataEventArgs e)
        {
            // Runs whenever the grid's store asks for data, and binds the whole DataSet in one go.
            DataSet ds = bll.InitEquip("", "");
            Store store1 = this.gpnlDeviceSelect.GetStore();
            store1.DataSource = ds;
            store1.DataBind();
        }

        public void InitAllDeviceRefresh()
        {
            // Makes the store read again, which raises its read-data event on the server.
            this.gpnlDeviceSelect.GetStore().Reload();
        }

        /// <summary>
        ///添加设备
        /// </summary>
        /// <param name="Values"></param>
        [DirectMethod]
        public void AddDeviceSelect(string Values)
        {
            // The same value goes into the header TYPE and into every record's TYPE, so all rows
            // added here share one type.
            int intOptType = -1;
            //反序列js传过来的字符串
            Dictionary<string, string>[] listID = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            // An empty selection only shows a prompt, and nothing is saved.
            if (listID.Count() == 0)
            {

                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>请至少选择一条需要保存的数据！</font>");
            }
            else
            {
                // The header's id and name come from the hidden fields; its status, cost and
                // settlement cycle all start at zero.
                EAM_DEVICE_STATUS_APPLY apply = new EAM_DEVICE_STATUS_APPLY();
                apply.APPLY_ID = hidApplyId.Text;
                apply.CREATE_USER = new LoginUserInfo().UserID;
                apply.OPERATE_USER = new LoginUserInfo().UserID;
                apply.STATUS = 0;
                apply.TYPE = intOptType;
                apply.APPLY_NAME = hidApplyName.Text;
                apply.COST = 0;
                apply.SETTLEMENT_CYCLE = 0;

                List<EAM_DEVICE_STATUS_RECORD> recordList = new List<EAM_DEVICE_STATUS_RECORD>();

                // Every row must carry the keys DEPT_ID, EQ_ID, DEVICE_NO, DEVICE_NAME and
                // RUNNING_STATUS. A missing key throws here, before the save's try block.
                foreach (var li in listID)
                {
                    EAM_DEVICE_STATUS_RECORD record = new EAM_DEVICE_STATUS_RECORD();
                    record.APPLY_ID = hidApplyId.Text;
                    record.COST = 0;
                    record.CREATE_DATE = DateTime.Now;
                    record.CREATE_USER = new LoginUserInfo().UserID;
                    // Source and destination are both set from the row's current department and
                    // equipment, so a freshly added record describes no move yet.
                    record.DESTINATION_DEPT = li["DEPT_ID"];
                    record.DESTINATION_EQ = li["EQ_ID"];
                    record.DEVICE_ID = li["DEVICE_NO"];
                    record.DEVICE_NAME = li["DEVICE_NAME"];
                    // Each record gets a fresh GUID as its key.
                    record.P_ID = DotNetCode.CommonHelper.GetGuid;
                    record.PRICE = 0;
                    record.REMARK = "";
                    record.RESOURCE_DEPT = li["DEPT_ID"];
                    record.RESOURCE_EQ = li["EQ_ID"];
                    record.SETTLEMENT_CYCLE = 0;
                    // Before and after status are both the row's current running status. For
                    // example, "2" gives 2 and 2, and an empty value gives -1 and -1. Non-numeric
                    // text throws a FormatException.
                    record.STATUS_AFTER = decimal.Parse(li["RUNNING_STATUS"] == "" ? "-1" : li["RUNNING_STATUS"]);
                    record.STATUS_BEFORE = decimal.Parse(li["RUNNING_STATUS"] == "" ? "-1" : li["RUNNING_STATUS"]);
                    record.TYPE = intOptType;
                    recordList.Add(record);
                }

                // A failure inside the save is reported to the user as a failed save.
                try
                {
                    bool blnValid = false;
                    string strApplyId = hidApplyId.Text;
                    // The apply id is passed on its own and also inside the header; the same id is
                    // stamped on every record.
                    blnValid = bll.AddDeviceSelect(strApplyId, apply, recordList);

                    if (blnValid)
                    {
                        ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>保存成功！</font>");
                        // On success the device grid is read again.
                        gpnlDeviceSelect.GetStore().Reload();
                    }
                    else
                    {
                        ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
                    }
                }
                catch (Exception)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
                }
            }
        }

    }
}
