/*
 * Mirrors one WfProcessInstance row. WorkflowService inserts it at start; EnterActivity then
 * rewrites ProcessState and the three Activity fields every time the process enters a step, so
 * after each move they name the latest step. ProcessGUID is stored as Guid.ToString() text and
 * matched as that text on lookup.
 */
using System;

namespace PeltaroWf.Engine.Business.Entity
{
    /// <summary>
    /// 流程实例（表 WfProcessInstance）：一条业务记录（RecordGUID）走一个流程
    /// </summary>
    public class ProcessInstanceEntity
    {
        /// <summary>流程实例 ID（页面参数 ProcessInstanceID）</summary>
        public int ID { get; set; }

        public string ProcessGUID { get; set; }

        public string ProcessName { get; set; }

        /// <summary>业务名称（启动时传入，待办列表显示用）</summary>
        public string AppName { get; set; }

        /// <summary>业务记录主键，如订单号、询价单号</summary>
        public string RecordGUID { get; set; }

        /// <summary>流程状态：1 运行中，4 已完成，7 已撤销</summary>
        public int ProcessState { get; set; }

        /// <summary>当前步骤 GUID</summary>
        public string ActivityGUID { get; set; }

        /// <summary>当前步骤编码（业务状态码）</summary>
        public string ActivityCode { get; set; }

        /// <summary>当前步骤名称</summary>
        public string ActivityName { get; set; }

        public string CreatedByUserID { get; set; }

        public string CreatedByUserName { get; set; }

        public DateTime CreatedDateTime { get; set; }

        public DateTime LastUpdatedDateTime { get; set; }
    }
}
