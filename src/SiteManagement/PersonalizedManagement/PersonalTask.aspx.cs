/*
 * Lists the current user's pending workflow tasks in a paged store and lets the client run one
 * task forward or send it back. Both handlers get pending tasks from the same paged query. RunTask
 * asks for page 0 with limit 0 and searches that result for the task ID. It refuses tasks flagged
 * to be handled on their own business page, and returns an empty string on success or a reason
 * otherwise.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using PeltaroWf.Engine.Business.Entity;
using PeltaroWf.Engine.Core.Result;
using PeltaroWf.Engine.Service;
using PeltaroWf.Helper;

namespace ALSAREL.Site.SiteManagement.PersonalizedManagement {
    public partial class PersonalTask : System.Web.UI.Page {
        protected void Page_Load(object sender, EventArgs e) {

        }

        /// <summary>
        /// 当前用户的待办任务
        /// </summary>
        protected void sreTask_ReadData(object sender, StoreReadDataEventArgs e) {
            int total;
            // The query also fills total with the full pending count. That count is copied to
            // e.Total so the store can page past the rows bound here.
            this.sreTask.DataSource = GetUserAndTaskMethod.GetTaskMethod.GetvwWfActivityInstanceTasksByPage(TasksType.Pending, e.Page, e.Limit, out total);
            this.sreTask.DataBind();
            e.Total = total;
        }

        /// <summary>
        /// 办理待办任务：提交到下一步，或退回上一步。成功返回空，否则返回原因
        /// </summary>
        [DirectMethod]
        public string RunTask(int taskID, bool sendBack) {
            int total;
            // Page 0 and limit 0 are passed instead of the grid's paging values. The TaskID match
            // runs only over whatever that call returns, so an ID not in it is reported as
            // missing.
            TaskViewEntity task = GetUserAndTaskMethod.GetTaskMethod.GetvwWfActivityInstanceTasksByPage(TasksType.Pending, 0, 0, out total).FirstOrDefault(t => t.TaskID == taskID);
            if (task == null) {
                return "没有该待办任务";
            }
            if (task.RunByPage) {
                return "该步骤在其业务页面中提交或退回";
            }
            PageBase.LoginUserInfo user = new PageBase.LoginUserInfo();
            WorkflowService service = new WorkflowService();
            // ProcessGUID must parse as a Guid, or Guid.Parse throws before the workflow is
            // called. The run path passes null for its last two arguments.
            WfExecutedResult result = sendBack
                ? service.SendBackProcess(Guid.Parse(task.ProcessGUID), task.RecordGUID, user.UserNum, user.UserName, task.ActivityCode)
                : service.RunProcess(Guid.Parse(task.ProcessGUID), task.RecordGUID, user.UserNum, user.UserName, task.ActivityCode, null, null);
            // The caller treats an empty string as success; any other status returns the
            // workflow's own message.
            return result.Status == WfExecutedStatus.Success ? "" : result.Message;
        }
    }
}
