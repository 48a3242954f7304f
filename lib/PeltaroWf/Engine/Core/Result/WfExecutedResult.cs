/*
 * Reports the outcome of a workflow operation as a status plus a message. The engine builds
 * results through the internal Success and Failed factories. The private setters mean code outside
 * the class can read Status and Message but not change them.
 */
namespace PeltaroWf.Engine.Core.Result
{
    /// <summary>
    /// 流程操作（启动、运行、退回、跳转）的执行状态
    /// </summary>
    public enum WfExecutedStatus
    {
        /// <summary>执行成功</summary>
        Success = 1,

        /// <summary>执行失败，原因见 Message</summary>
        Failed = 2
    }

    /// <summary>
    /// 流程操作的执行结果：成功时 Message 为空，失败时 Message 为原因
    /// </summary>
    public class WfExecutedResult
    {
        public WfExecutedStatus Status { get; private set; }

        public string Message { get; private set; }

        internal static WfExecutedResult Success()
        {
            // Message is string.Empty, not null, so callers can show or test it without a null
            // check.
            return new WfExecutedResult { Status = WfExecutedStatus.Success, Message = string.Empty };
        }

        internal static WfExecutedResult Failed(string message)
        {
            return new WfExecutedResult { Status = WfExecutedStatus.Failed, Message = message };
        }
    }
}
