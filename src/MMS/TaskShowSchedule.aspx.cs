/*
 * Gantt view limited to the order IDs kept in the session under "ids". It loads tasks for the
 * manufacturing workflow whose status is "J2" itself, not the code after it. The results are
 * turned into JSON with editor settings appended. Date edits go back through the same order or
 * process updates as the other Gantt pages, and SendInstruction advances non-empty IDs through the
 * "J2" step.
 */
using ALSAREL.Component.Tools.DotNetJson;
using ALSAREL.Core.Bussiness.MMS;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Model;
using PeltaroWf.Engine.Core.Result;
using Ext.Net;
using System;
using System.Data;
using System.Web.UI.HtmlControls;

namespace ALSAREL.Site.MMS
{
    public partial class TaskShowSchedule : PageBase
    {
        private bllManufacture _bllProcssDesign = new bllManufacture();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                GetTaskJson();
            }
        }


        [DirectMethod]
        public string GetTaskJson()
        {
            string ids = "";
            // With no "ids" in the session the filter is an empty string.
            if (Session["ids"] != null)
            {
                ids = Convert.ToString(Session["ids"]);
            }
            bllManufactureProcess bllMP = new bllManufactureProcess();
            string processMProcessId = bllMP.ManufactrueProcessId;
            string statusOrderId = "J2";

            // The raw session text is passed through as the ID filter, together with the literal
            // status "J2".
            DataTable dtDesign = _bllProcssDesign.GetScheduleTask(ids, processMProcessId, statusOrderId);

            string strDesign = JsonHelper.DataTableToJson(dtDesign, "tasks");

            // Both steps work on the whole text: "canwrite" is renamed everywhere, and the closing
            // brace is stripped so the settings can be appended.
            strDesign = strDesign.Replace("canwrite", "canWrite").TrimEnd('}');

            strDesign += @",""selectedRow"":0,""canWrite"":true,""canWriteOnParent"":true}";
            jsonResult = strDesign;

            return strDesign;
        }

        public string jsonResult = "";

        [DirectMethod]
        public bool SaveTaskDate(string orderId, DateTime startDate, DateTime endDate, string depends, string type)
        {
            bool result = false;

            if (type == "0")
            {
                // "0" saves an order's dates and "1" a process step's. Any other type leaves the
                // result false. depends must not be null and loses its trailing commas first.
                result = _bllProcssDesign.UpdateTaskDate(orderId, startDate, endDate, depends.TrimEnd(',')) > -1;
            }
            else if (type == "1")
            {
                result = _bllProcssDesign.UpdateProcessDate(orderId, startDate, endDate, depends.TrimEnd(',')) > -1;
            }

            return result;
        }

        [DirectMethod]
        public bool SendInstruction(string orderIds)
        {
            string[] orders = orderIds.Split(new char[] { '|' });

            bool result = false;
            foreach (string orderId in orders)
            {
                // Skips the empty pieces a trailing '|' produces.
                if (!string.IsNullOrEmpty(orderId))
                {
                    bllManufactureProcess bllMMS = new bllManufactureProcess();

                    WfExecutedResult rs = bllMMS.RunManufactureProcess(orderId, int.Parse(new PageBase.LoginUserInfo().UserNum), "J2");

                    if (string.IsNullOrEmpty(rs.Message))
                    {
                        Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "指令下发成功");
                        // One accepted order is enough for a true result.
                        result = true;
                    }
                    else
                    {
                        Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", rs.Message);
                    }
                }
            }
            return result;

        }

    }

}
