/*
 * Defines the read model for task lists. TaskViewEntity is one row of the
 * vwWfActivityInstanceTasks view, which joins a task with its step instance and process instance;
 * WfRepository.GetTasks fills a list of them. TasksType has only Pending, whose value 1 equals the
 * state the engine stores for open tasks.
 */
using System;

namespace PeltaroWf.Engine.Business.Entity
{
    /// <summary>
    /// 待办查询的任务类别
    /// </summary>
    public enum TasksType
    {
        /// <summary>待办（未处理）</summary>
        Pending = 1
    }

    /// <summary>
    /// 任务视图（vwWfActivityInstanceTasks）：任务及其步骤、流程实例
    /// </summary>
    public class TaskViewEntity
    {
        public int TaskID { get; set; }

        /// <summary>办理人用户编号（USER_NUM）</summary>
        public string AssignedToUserID { get; set; }

        public string AssignedToUserName { get; set; }

        /// <summary>任务状态：1 待办，4 已办，5 已退回，7 已撤销</summary>
        public int TaskState { get; set; }

        /// <summary>任务生成时间</summary>
        public DateTime TACreatedDateTime { get; set; }

        public int ActivityInstanceID { get; set; }

        public string ActivityGUID { get; set; }

        public string ActivityCode { get; set; }

        public string ActivityName { get; set; }

        /// <summary>
        /// These process fields let a task row reach its process instance by ID and its business
        /// record through RecordGUID.
        /// </summary>
        public int ProcessInstanceID { get; set; }

        public string ProcessGUID { get; set; }

        public string ProcessName { get; set; }

        public string AppName { get; set; }

        public string RecordGUID { get; set; }

        /// <summary>步骤的办理表单（流程定义中步骤的 form），没有时为 null</summary>
        public string FormUrl { get; set; }

        /// <summary>步骤由业务页面自己运行，待办中不再提交或退回</summary>
        public bool RunByPage { get; set; }
    }
}
