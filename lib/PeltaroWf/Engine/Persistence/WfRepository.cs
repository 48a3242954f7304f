/*
 * Reads and writes the three workflow tables (process instances, step instances and tasks) and
 * queries the task view, all with parameterized SQL through DbHelper. WfState gives the shared
 * state codes 1, 4, 5 and 7 used in all three. WorkflowService drives it: it inserts an instance
 * row and appends a step-instance row on each move. Each open step gets one pending task per
 * performer, and closing a step moves its pending tasks to the same end state. "Current" and
 * "latest" both mean the highest ID, which comes from insert order via last_insert_id().
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using PeltaroWf.Engine.Business.Entity;

namespace PeltaroWf.Engine.Persistence
{
    /// <summary>
    /// 流程实例、步骤实例、任务的状态值（三张表共用）
    /// </summary>
    internal enum WfState
    {
        /// <summary>运行中 / 待办</summary>
        Running = 1,

        /// <summary>已完成 / 已办</summary>
        Completed = 4,

        /// <summary>已退回</summary>
        SentBack = 5,

        /// <summary>已撤销</summary>
        Canceled = 7
    }

    /// <summary>
    /// 步骤实例（表 WfActivityInstance）
    /// </summary>
    internal class ActivityInstanceEntity
    {
        public int ID { get; set; }

        public int ProcessInstanceID { get; set; }

        public string ActivityGUID { get; set; }

        public string ActivityCode { get; set; }

        public string ActivityName { get; set; }

        /// <summary>
        /// Holds a WfState code; CloseActivityInstance only closes a row that is still in the
        /// expected state.
        /// </summary>
        public int ActivityState { get; set; }

        /// <summary>由哪个步骤实例流转而来；第一步为 null。退回沿此链回到上一步</summary>
        public int? FromActivityInstanceID { get; set; }

        /// <summary>
        /// Filled only when the step ends; SendBackProcess gives a returned step to this user.
        /// </summary>
        public string EndedByUserID { get; set; }

        public string EndedByUserName { get; set; }
    }

    /// <summary>
    /// 工作流表的读写（db/20_workflow.sql）
    /// </summary>
    internal static class WfRepository
    {
        public static ProcessInstanceEntity GetProcessInstance(int id)
        {
            // Reads the instance with the given primary key.
            return DbHelper.First<ProcessInstanceEntity>(DbHelper.Query("select * from WfProcessInstance where ID=@ID", new { ID = id }));
        }

        /// <summary>业务记录在该流程下最近的一个实例，没有时返回 null</summary>
        public static ProcessInstanceEntity GetLatestProcessInstance(string processGUID, string recordGUID)
        {
            // Ordering by ID descending and taking one row picks the most recently inserted
            // instance. A record that was started, finished and started again therefore resolves
            // to its newest run.
            return DbHelper.First<ProcessInstanceEntity>(DbHelper.Query(
                "select * from WfProcessInstance where ProcessGUID=@ProcessGUID and RecordGUID=@RecordGUID order by ID desc limit 1",
                new { ProcessGUID = processGUID, RecordGUID = recordGUID }));
        }

        public static int InsertProcessInstance(ProcessInstanceEntity p)
        {
            // The insert and select last_insert_id() go in one Scalar call, so the returned number
            // is the new row's ID. Both timestamps come from the database clock, and the Activity
            // columns are not written here; UpdateProcessInstance fills them right after.
            return Convert.ToInt32(DbHelper.Scalar(
                "insert into WfProcessInstance (ProcessGUID,ProcessName,AppName,RecordGUID,ProcessState,CreatedByUserID,CreatedByUserName,CreatedDateTime,LastUpdatedDateTime)"
                + " values (@ProcessGUID,@ProcessName,@AppName,@RecordGUID,@ProcessState,@CreatedByUserID,@CreatedByUserName,now(),now()); select last_insert_id();",
                new { p.ProcessGUID, p.ProcessName, p.AppName, p.RecordGUID, p.ProcessState, p.CreatedByUserID, p.CreatedByUserName }));
        }

        /// <summary>记录流程实例的状态与当前步骤</summary>
        public static void UpdateProcessInstance(int id, WfState state, string activityGUID, string activityCode, string activityName)
        {
            // Stores the state as its integer code and stamps LastUpdatedDateTime. EnterActivity
            // calls this after every step entry, so the instance names the newest step.
            DbHelper.Execute(
                "update WfProcessInstance set ProcessState=@State,ActivityGUID=@ActivityGUID,ActivityCode=@ActivityCode,ActivityName=@ActivityName,LastUpdatedDateTime=now() where ID=@ID",
                new { ID = id, State = (int)state, ActivityGUID = activityGUID, ActivityCode = activityCode, ActivityName = activityName });
        }

        public static int UpdateProcessState(int id, int state)
        {
            // Takes a raw integer instead of WfState and leaves the current-step columns
            // untouched. It returns the affected row count, which is 0 when no instance has that
            // ID.
            return DbHelper.Execute("update WfProcessInstance set ProcessState=@State,LastUpdatedDateTime=now() where ID=@ID", new { ID = id, State = state });
        }

        public static ActivityInstanceEntity GetActivityInstance(int id)
        {
            return DbHelper.First<ActivityInstanceEntity>(DbHelper.Query("select * from WfActivityInstance where ID=@ID", new { ID = id }));
        }

        /// <summary>流程实例当前所在的步骤实例（最近生成的一个）</summary>
        public static ActivityInstanceEntity GetCurrentActivityInstance(int processInstanceID)
        {
            // Each step entry is a new row, so the highest ID for a process is the step it is in
            // now.
            return DbHelper.First<ActivityInstanceEntity>(DbHelper.Query(
                "select * from WfActivityInstance where ProcessInstanceID=@ProcessInstanceID order by ID desc limit 1",
                new { ProcessInstanceID = processInstanceID }));
        }

        /// <summary>生成步骤实例；state 为已完成时同时记下完成人</summary>
        public static int InsertActivityInstance(int processInstanceID, string activityGUID, string activityCode, string activityName, WfState state, int? fromID, string userID, string userName)
        {
            // Any state other than Running counts as ended. For a Completed or SentBack row the
            // user and EndedDateTime are written; for a Running row all three stay null. Example:
            // at start, the first step is inserted as Completed with the starter recorded as the
            // one who ended it.
            bool ended = state != WfState.Running;
            // if(@Ended, now(), null) lets one statement cover both cases. last_insert_id() in the
            // same batch returns the new ID, which callers pass on as the next step's
            // FromActivityInstanceID.
            return Convert.ToInt32(DbHelper.Scalar(
                "insert into WfActivityInstance (ProcessInstanceID,ActivityGUID,ActivityCode,ActivityName,ActivityState,FromActivityInstanceID,CreatedDateTime,EndedByUserID,EndedByUserName,EndedDateTime)"
                + " values (@ProcessInstanceID,@ActivityGUID,@ActivityCode,@ActivityName,@State,@FromID,now(),@UserID,@UserName,if(@Ended,now(),null)); select last_insert_id();",
                new
                {
                    ProcessInstanceID = processInstanceID,
                    ActivityGUID = activityGUID,
                    ActivityCode = activityCode,
                    ActivityName = activityName,
                    State = (int)state,
                    FromID = fromID,
                    UserID = ended ? userID : null,
                    UserName = ended ? userName : null,
                    Ended = ended
                }));
        }

        /// <summary>
        /// 结束步骤实例及其待办任务；步骤实例已不在 fromState（已被他人处理）时返回 false
        /// </summary>
        public static bool CloseActivityInstance(int id, int fromState, WfState toState, string userID, string userName)
        {
            // One parameter object serves both statements; Pending is used only by the task
            // update.
            object p = new { ID = id, FromState = fromState, ToState = (int)toState, UserID = userID, UserName = userName, Pending = (int)WfState.Running };
            // The ActivityState=@FromState condition makes this a check-and-set. If another user
            // already closed the step, no row matches, the count is 0, and the tasks are left
            // alone.
            if (DbHelper.Execute(
                "update WfActivityInstance set ActivityState=@ToState,EndedByUserID=@UserID,EndedByUserName=@UserName,EndedDateTime=now() where ID=@ID and ActivityState=@FromState", p) != 1)
            {
                return false;
            }
            // Only tasks still pending move to toState, so tasks that already ended keep their own
            // state. With several performers, one user's action closes every performer's task.
            DbHelper.Execute(
                "update WfTasks set TaskState=@ToState,EndedByUserID=@UserID,EndedByUserName=@UserName,EndedDateTime=now() where ActivityInstanceID=@ID and TaskState=@Pending", p);
            return true;
        }

        public static void InsertTask(int processInstanceID, int activityInstanceID, string userID, string userName)
        {
            // Each task starts as Running (1), the state the task list queries for pending work.
            DbHelper.Execute(
                "insert into WfTasks (ProcessInstanceID,ActivityInstanceID,AssignedToUserID,AssignedToUserName,TaskState,CreatedDateTime) values (@ProcessInstanceID,@ActivityInstanceID,@UserID,@UserName,@State,now())",
                new { ProcessInstanceID = processInstanceID, ActivityInstanceID = activityInstanceID, UserID = userID, UserName = userName, State = (int)WfState.Running });
        }

        /// <summary>
        /// 用户某状态的任务，按生成时间倒序；pageSize 小于 1 时不分页
        /// </summary>
        public static List<TaskViewEntity> GetTasks(string userID, WfState state, int pageIndex, int pageSize, out int total)
        {
            // Example: pageIndex 3 with pageSize 20 gives Skip 40 and Take 20. A pageIndex of 0 or
            // less counts as 1, giving Skip 0. A pageSize below 1 leaves Skip unused, because the
            // limit clause is then dropped.
            object p = new { UserID = userID, State = (int)state, Skip = (Math.Max(pageIndex, 1) - 1) * pageSize, Take = pageSize };
            string where = " from vwWfActivityInstanceTasks where AssignedToUserID=@UserID and TaskState=@State";
            // total counts every matching task regardless of paging, so the caller can work out
            // the page count.
            total = Convert.ToInt32(DbHelper.Scalar("select count(*)" + where, p));
            // TaskID breaks ties between tasks with the same creation time, which keeps page
            // boundaries stable; with pageSize below 1, every matching task is returned.
            DataTable dt = DbHelper.Query("select *" + where + " order by TACreatedDateTime desc, TaskID desc" + (pageSize > 0 ? " limit @Skip, @Take" : ""), p);
            return DbHelper.ToList<TaskViewEntity>(dt);
        }
    }
}
