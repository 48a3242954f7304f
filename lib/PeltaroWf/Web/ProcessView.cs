/*
 * HTTP handler that, for a logged-in user, draws one process instance. It shows the definition's
 * steps in order, coloured by whether each is current, completed at least once or not yet reached.
 * Below that comes a table of every step instance recorded in WfActivityInstance. Unauthenticated
 * requests get status 401 with no body.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using ALSAREL.Component.Data;
using PeltaroWf.Engine.Business.Entity;
using PeltaroWf.Engine.Persistence;
using PeltaroWf.Engine.Xpdl;

namespace PeltaroWf.Web
{
    /// <summary>
    /// 流程图（登录用户）：?ProcessInstanceID 的流程实例，按流程定义列出各步骤（已办绿色、当前红色、未到灰色），及办理记录
    /// </summary>
    public class ProcessView : IHttpHandler
    {
        public bool IsReusable
        {
            // The handler keeps no per-request fields, so ASP.NET may reuse one instance for many
            // requests.
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            if (context.User == null || !context.User.Identity.IsAuthenticated)
            {
                context.Response.StatusCode = 401;
                return;
            }
            int id;
            ProcessInstanceEntity instance = int.TryParse(context.Request["ProcessInstanceID"], out id) ? WfRepository.GetProcessInstance(id) : null;
            ProcessModel model = instance == null ? null : ProcessModel.Find(instance.ProcessGUID);
            context.Response.ContentType = "text/html";
            context.Response.Charset = "utf-8";
            // model is non-null only when the ID parsed and the instance was found, so the query
            // below uses the parsed id.
            if (model == null)
            {
                context.Response.Write("<p>没有该流程实例</p>");
                return;
            }
            DataTable steps = DbHelper.Query("select ActivityCode, ActivityName, ActivityState, EndedByUserName, CreatedDateTime, EndedDateTime from WfActivityInstance where ProcessInstanceID=@ID order by ID", new { ID = id });
            StringBuilder html = new StringBuilder("<div class=\"x-process\"><b>" + HttpUtility.HtmlEncode(model.ProcessName + " " + instance.RecordGUID) + "</b><div>");
            foreach (ActivityEntity a in model.Activities)
            {
                // Current wins over done: a step completed earlier and reached again after a
                // send-back shows red while the process runs. Once the process is no longer
                // running, no step is red.
                bool current = instance.ProcessState == (int)WfState.Running && a.ActivityCode == instance.ActivityCode;
                // Single quotes in the code are doubled, as the DataTable.Select filter syntax
                // requires inside a quoted literal.
                bool done = steps.Select("ActivityCode='" + a.ActivityCode.Replace("'", "''") + "' and ActivityState=" + (int)WfState.Completed).Any();
                string color = current ? "#d33" : done ? "#393" : "#999";
                html.Append(a == model.FirstActivity ? "" : " → ").Append("<span class=\"" + (current ? "x-current" : done ? "x-done" : "x-todo") + "\" style=\"border:2px solid " + color + ";padding:2px 6px\">")
                    .Append(HttpUtility.HtmlEncode(a.ActivityName)).Append("</span>");
            }
            html.Append("</div><table border=\"1\"><tr><th>步骤</th><th>状态</th><th>办理人</th><th>到达</th><th>办结</th></tr>");
            foreach (DataRow s in steps.Rows)
            {
                html.Append("<tr><td>" + HttpUtility.HtmlEncode(s["ActivityName"]) + "</td><td>" + StateName(Convert.ToInt32(s["ActivityState"])) + "</td><td>" + HttpUtility.HtmlEncode(s["EndedByUserName"])
                    + "</td><td>" + s["CreatedDateTime"] + "</td><td>" + s["EndedDateTime"] + "</td></tr>");
            }
            context.Response.Write(html.Append("</table></div>").ToString());
        }

        private static string StateName(int state)
        {
            // Any state other than running, completed or sent back is shown as 已撤销.
            return state == (int)WfState.Running ? "办理中" : state == (int)WfState.Completed ? "已办" : state == (int)WfState.SentBack ? "已退回" : "已撤销";
        }
    }
}
