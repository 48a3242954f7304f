/*
 * Hosts the fault page, which has three parts: a classification tree built on every load, a grid
 * of fault records for the device whose ID the client places in hdnDeviceID, and direct methods
 * that delete records or raise a repair order from one. Raising an order inserts an
 * EAM_REPAIR_ORDER copied from the fault record through bllRepair. It then sets the fault record's
 * status to 1 and reloads the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.EAMS;

using ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.EAMS.Fault
{
    public partial class FaultManagement : System.Web.UI.Page
    {
        private bllFault _bllFault = new bllFault();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The tree is rebuilt on every request, direct-method calls included.
            InitFaultClassification();
        }

        #region 加载故障记录到Grid
        protected void storeFaultRecord_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // With no device selected yet, the read returns and leaves the store as it was.
            if (hdnDeviceID.Text == "")
            {
                return;
            }
            storeFaultRecord.DataSource = _bllFault.getEAM_FaultyRecordByType(1, hdnDeviceID.Text);   //加载故障
            storeFaultRecord.DataBind();
        }
        #endregion

        #region 删除故障记录到Grid
        [DirectMethod]
        public void DeleteFaultyRecord(string values)
        {
            // values is a JSON array of row objects; each must contain a P_ID key, or the
            // dictionary lookup below throws KeyNotFoundException.
            var dicRows = JSON.Deserialize<Dictionary<string, string>[]>(values);

            // An empty selection returns without a message or a database call.
            if (dicRows.Count() == 0)
            {
                return;
            }

            List<string> pids = new List<string>();
            foreach (var single in dicRows)
            {
                //主键
                string key = single["P_ID"];
                pids.Add(key);
            }
            // Success means at least one row was deleted; unlike RepairRequest, this method does
            // not reload the store.
            if (_bllFault.delEAM_FaultyRecordByPID(pids) > 0)
            {
                X.Msg.Alert("提示", "删除成功！").Show();
            }
            else
            {
                X.Msg.Alert("提示", "删除失败！").Show();
            }
        }
        #endregion

        #region 初始化树
        private void InitFaultClassification()
        {
            bllFault bll = new bllFault();
            bll.InitTree(tpnlFaultClassification.Root);
        }
        #endregion

        #region 申请维修单
        /// <summary>
        /// 申请维修单
        /// </summary>
        /// <param name="id">设备故障记录ID</param>
        [DirectMethod]
        public void RepairRequest(string id)
        {
            EAM_FAULT_RECORD faultRecord = _bllFault.getEAM_FaultyRecordByPID(id);

            //创建维修单
            EAM_REPAIR_ORDER repairOrder = new EAM_REPAIR_ORDER();
            // The order gets a new GUID key and copies the device, description, handling and
            // reason from the fault record; RECORD_ID links back to it.
            repairOrder.ORDER_ID = CommonHelper.GetGuid;
            repairOrder.DEVICE_ID = faultRecord.DEVICE_ID;
            repairOrder.DEVICE_NAME = faultRecord.DEVICE_NAME;
            repairOrder.PROBLEM_DSCR = faultRecord.FAULTY_DSCR;
            repairOrder.HANDLE_RESULT = faultRecord.FAULTY_HANDLE;
            repairOrder.REASON = faultRecord.FAULTY_REASON;
            repairOrder.CREATE_DATE = DateTime.Now;
            repairOrder.CREATE_USER = new PageBase.LoginUserInfo().UserName;
            repairOrder.APPLY_USER = new PageBase.LoginUserInfo().UserName;
            repairOrder.APPLY_DATE = DateTime.Now;
            // New orders start at status 0, with the current user as both creator and applicant.
            repairOrder.STATUS = 0;
            repairOrder.RECORD_ID = faultRecord.P_ID;//关联故障记录

            bllRepair _bllRepair = new bllRepair();
            int reInt = _bllRepair.InsertDeviceRepairOrder(repairOrder);
            //修改隐患记录状态
            if (reInt > 0)
            {
                //修改隐患记录状态
                if (_bllFault.updateEAM_FaultyRecordStatus(id, 1) > 0)
                {
                    storeFaultRecord.Reload();
                }
                // The order counts as submitted once it is inserted: this alert appears even when
                // the status update changes no row, and in that case the grid is not reloaded.
                X.Msg.Alert("提示", "提交成功！").Show();
            }
            else
            {
                X.Msg.Alert("提示", "提交失败！").Show();
            }
        }
        #endregion
    }
}
