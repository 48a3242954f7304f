/*
 * Supplies the schedule data for a set of orders and takes edits back. GetTaskJson reads the order
 * ids from the query string, fetches their schedule rows for status J2 and returns them as JSON
 * with extra top-level flags. On a normal page load that JSON is also kept in the public
 * jsonResult field. SaveTaskDate writes new dates back, and SendInstruction runs the manufacturing
 * process for each order.
 */
using System;
using System.Data;
using ALSAREL.Core.Bussiness.MMS;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Component.Tools.DotNetJson;
using ALSAREL.Core.Bussiness.WFS;

namespace ALSAREL.Site.MMS
{
    public partial class TaskSchedule : PageBase
    {
        private bllManufacture _bllProcssDesign = new bllManufacture();

        public string jsonResult;
        protected void Page_Load(object sender, EventArgs e)
        {

            // Ajax calls reach the direct methods directly, so the schedule JSON is built here
            // only on a full page load.
            if (!X.IsAjaxRequest)
            {
                GetTaskJson();
            }
        }
        [DirectMethod]
        public string GetTaskJson()
        {
            // ORDERIDS must be present in the query string. The trailing separator is trimmed
            // first so no empty id is produced.
            string[] strOrderIds = Request.QueryString["ORDERIDS"].ToString().TrimEnd('|').Split('|');
            string orderidJs = "";
            foreach (var orderId in strOrderIds)
            {
                // Each id is wrapped in single quotes, with any inner quote doubled, and followed
                // by a comma. For example, A1|B2| becomes 'A1','B2', after the last comma is
                // trimmed.
                orderidJs += "'" + orderId.Replace("'", "''") + "'" + ",";
            }
            orderidJs = orderidJs.TrimEnd(',');
            // The quoted list is kept in session under ids for later requests in the same session.
            Session["ids"] = orderidJs;
            
            bllManufactureProcess bllMp = new bllManufactureProcess();
            string processId = bllMp.ManufactrueProcessId;
            string statCode = "J2";
            DataTable dt = _bllProcssDesign.GetScheduleTask(orderidJs, processId, statCode);
            string strJson = JsonHelper.DataTableToJson(dt, "tasks");
            // The key canwrite is renamed to canWrite, and the trailing closing brace is stripped
            // so the next line can append top-level properties and close the object again.
            strJson = strJson.Replace("canwrite", "canWrite").TrimEnd('}');
            strJson += ",\"selectedRow\":0,\"canWrite\":true,\"canWriteOnParent\":true}";
            jsonResult = strJson;
            return strJson;
        }
        [DirectMethod]
        public bool SaveTaskDate(string orderId, DateTime startDate, DateTime endDate, string depends, string type)
        {
            bool blResult = false;
            // Type 0 updates task dates and type 1 updates process dates. Any other type leaves
            // data untouched and returns false. Any count above -1, including 0, counts as
            // success.
            if (type == "0")
            {
                blResult = _bllProcssDesign.UpdateTaskDate(orderId, startDate, endDate, depends.TrimEnd(',')) > -1;
            }
            else if (type == "1")
            {
                blResult = _bllProcssDesign.UpdateProcessDate(orderId, startDate, endDate, depends.TrimEnd(',')) > -1;
            }            
            return blResult;
        }
        [DirectMethod]
        public bool SendInstruction(string orderIds)
        {
            string[] ids = orderIds.Split('|');
            bool blResult = false;
            foreach (string s in ids)
            {
                // Empty pieces, such as the one after a trailing separator, are skipped.
                if (!string.IsNullOrEmpty(s))
                {
                    var bllmp = new bllManufactureProcess();
                    // The user number must parse as an int, or the call throws before the process
                    // runs.
                    var result = bllmp.RunManufactureProcess(s, int.Parse(new LoginUserInfo().UserNum), "J2", null);
                    if (string.IsNullOrEmpty(result.Message))
                    {
                        ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "指令下发成功");
                        // Each id shows its own notice. The method returns true once any id
                        // succeeds, even if later ids fail.
                        blResult = true;
                    }
                    else
                    {
                        ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", result.Message);
                    }
                }
            }
            return blResult;
        }
    }
}
