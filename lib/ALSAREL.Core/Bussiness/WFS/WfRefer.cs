/*
 * Shared by the process classes: turns a workflow process instance into a WFREFER holding record
 * GUID, instance id and process GUID, and starts processes as the logged-in user. Each call
 * creates its own WorkflowService.
 */
using System;
using ALSAREL.Component.Tools;
using ALSAREL.Core.Model;
using PeltaroWf.Engine.Business.Entity;
using PeltaroWf.Engine.Core.Result;
using PeltaroWf.Engine.Service;

namespace ALSAREL.Core.Bussiness.WFS
{
    /// <summary>
    /// 业务流程类共用：流程实例与业务记录的对应（WFREFER），以当前登录用户启动流程
    /// </summary>
    internal static class WfRefer
    {
        /// <summary>
        /// 流程实例对应的业务记录；没有该实例时为 null
        /// </summary>
        public static WFREFER ByInstance(int processInstanceID)
        {
            return ToRefer(new WorkflowService().GetProcessInstance(processInstanceID));
        }

        /// <summary>
        /// 业务记录在该流程下最近的流程实例；没有时为 null
        /// </summary>
        public static WFREFER ByRecord(string processGUID, string recordGUID)
        {
            // Guid.Parse throws FormatException for a malformed processGUID and
            // ArgumentNullException for null.
            return ToRefer(new WorkflowService().GetProcessInstance(Guid.Parse(processGUID), recordGUID));
        }

        /// <summary>
        /// 当前用户启动流程：第一步由其提交，流程进入第二步（nextUsers 为选人结果，空时用流程定义的办理人）
        /// </summary>
        public static WfExecutedResult Start(string processGUID, string recordGUID, string appName, string nextUsers)
        {
            // The current user's number and name are recorded as the process starter.
            DotNetUser user = DotNetUser.GetUser();
            return new WorkflowService().StartProcess(Guid.Parse(processGUID), recordGUID, appName, user.UserNum, user.UserName, nextUsers);
        }

        private static WFREFER ToRefer(ProcessInstanceEntity instance)
        {
            // Only the record GUID, instance id and process GUID are copied; a null instance gives
            // null.
            return instance == null ? null : new WFREFER { RECORDGUID = instance.RecordGUID, PROCESSINSTANCEID = instance.ID, PROCESSGUID = instance.ProcessGUID };
        }
    }
}
