/*
 * Lists fault records for the device picked in a device tree built for the logged-in user. The
 * device id reaches the server through the hidden hdnDeviceID field, and each store read queries
 * records for it. DeleteFaultyRecord takes the selected grid rows as JSON, collects their P_IDs
 * and deletes them in one call.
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

namespace ALSAREL.Site.EAMS.Fault
{
    public partial class FaultLatent : System.Web.UI.Page
    {
        private bllFault _bllFault = new bllFault();

        protected void Page_Load(object sender, EventArgs e)
        {
                // No IsPostBack or Ajax check, so the tree is rebuilt on every request, including
                // store reads and direct method calls.
                InitDeviceClassification();
        }

        protected void storeDanger_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // Until a device is chosen, a store read returns without binding anything.
            if (hdnDeviceID.Text == "")
            {
                return;
            }
            // The record type argument is passed as the fixed value 0.
            storeDanger.DataSource = _bllFault.getEAM_FaultyRecordByType(0, hdnDeviceID.Text);
            storeDanger.DataBind();
        }

        /// <summary>
        /// 初始化设备分类树
        /// </summary>
        private void InitDeviceClassification()
        {
            bllDeviceClassification bllDeviceClassification = new bllDeviceClassification();
            bllDeviceClassification.InitClassifiedDeviceTree(tpnlDeviceClassification.Root, new PageBase.LoginUserInfo().UserID);
        }

        #region 方法
        /// <summary>
        /// 批量删除故障记录
        /// </summary>
        /// <param name="values"></param>
        [DirectMethod]
        public void DeleteFaultyRecord(string values)
        {
            Dictionary<string, string>[] keysToDelete = JSON.Deserialize<Dictionary<string, string>[]>(values);

            // An empty selection returns without any message.
            if (keysToDelete.Count() == 0)
            {
                return;
            }

            List<string> pid = new List<string>();

            foreach (Dictionary<string, string> key in keysToDelete)
            {
                // Each row must carry P_ID, or the dictionary indexer throws.
                string PID = key["P_ID"];

                pid.Add(PID);
            }
            // Only a result above 0 counts as success; there is no separate message for linked
            // data.
            if (_bllFault.delEAM_FaultyRecordByPID(pid) > 0)
            {
                X.Msg.Alert("提示", "删除成功！").Show();
            }
            else
            {
                X.Msg.Alert("提示", "删除失败！").Show();
            }
        }
        #endregion
    }
}
