/*
 * Lets business code force the state of a record's latest process instance, and closes its current
 * step when the process leaves the running state.
 */
using System;
using PeltaroWf.Engine.Business.Entity;
using PeltaroWf.Engine.Persistence;

namespace PeltaroWf.Helper
{
    /// <summary>
    /// 供业务代码直接改流程实例状态
    /// </summary>
    public class DeveloperPackage
    {
        /// <summary>
        /// 设置业务记录最近一个流程实例的状态（1 运行中，4 已完成，7 已撤销）；
        /// 非运行状态时同时结束当前步骤和待办任务。
        /// </summary>
        /// <returns>1 成功；0 没有该流程实例，或状态值、流程 GUID 无效</returns>
        public int UpdateProcessState(int state, string recordGuid, string processGUID)
        {
            Guid guid;
            // Only the three listed states pass. Any other value, or process GUID text that does
            // not parse, returns 0 before the repository is called.
            if ((state != (int)WfState.Running && state != (int)WfState.Completed && state != (int)WfState.Canceled) || !Guid.TryParse(processGUID, out guid))
            {
                return 0;
            }
            // The GUID is passed on in the lowercase hyphenated form of Guid.ToString(), whatever
            // form the caller used.
            ProcessInstanceEntity instance = WfRepository.GetLatestProcessInstance(guid.ToString(), recordGuid);
            if (instance == null)
            {
                return 0;
            }
            WfRepository.UpdateProcessState(instance.ID, state);
            if (state != (int)WfState.Running)
            {
                ActivityInstanceEntity current = WfRepository.GetCurrentActivityInstance(instance.ID);
                WfRepository.CloseActivityInstance(current.ID, (int)WfState.Running, (WfState)state, null, null);
            }
            return 1;
        }
    }
}
