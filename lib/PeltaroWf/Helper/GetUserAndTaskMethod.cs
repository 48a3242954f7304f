/*
 * Lists the running tasks of the logged-in user. The user number comes from the forms
 * authentication ticket, and tasks are read a page at a time from WfRepository. Each task then
 * gets its step's form address and RunByPage flag from the loaded process definitions.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using PeltaroWf.Engine.Business.Entity;
using PeltaroWf.Engine.Persistence;
using PeltaroWf.Engine.Xpdl;

namespace PeltaroWf.Helper
{
    /// <summary>
    /// 当前登录用户的任务
    /// </summary>
    public static class GetUserAndTaskMethod
    {
        public static class GetTaskMethod
        {
            /// <summary>
            /// 当前登录用户（表单票据 USER_ID|USER_NUM|USER_ACCOUNT|USER_NAME 中的 USER_NUM）的任务，按生成时间倒序，
            /// 带各步骤在流程定义中的办理表单
            /// </summary>
            /// <param name="type">任务类别</param>
            /// <param name="pageIndex">页码，从 1 起</param>
            /// <param name="pageSize">每页条数；小于 1 时返回全部</param>
            /// <param name="total">任务总数</param>
            public static List<TaskViewEntity> GetvwWfActivityInstanceTasksByPage(TasksType type, int pageIndex, int pageSize, out int total)
            {
                FormsIdentity identity = HttpContext.Current == null || HttpContext.Current.User == null ? null : HttpContext.Current.User.Identity as FormsIdentity;
                string[] userData = identity == null ? new string[0] : (identity.Ticket.UserData ?? "").Split('|');
                // No request context, no forms identity, or ticket data with fewer than two fields
                // or an empty second field all give an empty list and total 0, without a
                // repository call.
                if (userData.Length < 2 || userData[1].Length == 0)
                {
                    total = 0;
                    return new List<TaskViewEntity>();
                }
                List<TaskViewEntity> tasks = WfRepository.GetTasks(userData[1], WfState.Running, pageIndex, pageSize, out total);
                foreach (TaskViewEntity task in tasks)
                {
                    ProcessModel model = ProcessModel.Find(task.ProcessGUID);
                    ActivityEntity activity = model == null ? null : model.GetActivity(task.ActivityCode);
                    // A task whose process or step is no longer among the definitions keeps the
                    // FormUrl and RunByPage it was read with.
                    if (activity != null)
                    {
                        task.FormUrl = activity.FormUrl;
                        task.RunByPage = activity.RunByPage;
                    }
                }
                return tasks;
            }
        }
    }
}
