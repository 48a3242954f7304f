/*
 * Drives the order main process, keyed by sales order number. Starting goes through WfRefer as the
 * current user. Advancing and sending back call the workflow service with the user number and the
 * name from bllManufactureProcess.UserName. GetNextStatusCode reads the next activity from the
 * process definition. bllProduceNoticeProcess starts this process once a produce notice succeeds.
 */
using System;
using ALSAREL.Core.Bussiness.MMS;
using ALSAREL.Core.Model;
using PeltaroWf.Engine.Core.Result;
using PeltaroWf.Engine.Service;
using PeltaroWf.Engine.Xpdl;

namespace ALSAREL.Core.Bussiness.WFS
{
    /// <summary>
    /// 订单主流程（lib/PeltaroWf/Process/MainProcess.xml）：业务记录为销售订单号
    /// </summary>
    public class bllMainProcess
    {
        public const string ProcessId = "ce329362-3986-4131-a4c4-e267b448340f";

        private readonly WorkflowService _service = new WorkflowService();

        /// <summary>
        /// 某状态之后的状态；没有时返回 null
        /// </summary>
        public string GetNextStatusCode(string status)
        {
            // Returns null when status is the last activity.
            ActivityEntity next = _service.GetNextActivity(Guid.Parse(ProcessId), status, null);
            return next == null ? null : next.ActivityCode;
        }

        /// <summary>
        /// 流程实例对应的订单（RECORDGUID 为订单号）
        /// </summary>
        public WFREFER GetMainProcess(int processInstanceID)
        {
            return WfRefer.ByInstance(processInstanceID);
        }

        /// <summary>
        /// 当前用户启动订单主流程：订单录入完成，进入工艺设计（G）
        /// </summary>
        public WfExecutedResult StartMainProcess(string orderID)
        {
            // The next users are left to the process definition, and the title is "订单 " plus the
            // order id.
            return WfRefer.Start(ProcessId, orderID, "订单 " + orderID, null);
        }

        /// <summary>
        /// 订单从状态 fromStatus 退回上一步
        /// </summary>
        public WfExecutedResult SendBackMainProcess(string orderID, int userNum, string fromStatus)
        {
            // fromStatus names the step the order is sent back from.
            return _service.SendBackProcess(Guid.Parse(ProcessId), orderID, userNum.ToString(), bllManufactureProcess.UserName(userNum), fromStatus);
        }

        /// <summary>
        /// 订单从状态 status 走到下一步
        /// </summary>
        public WfExecutedResult RunMainProcess(string orderID, int userNum, string status)
        {
            // status names the current step to leave; the user number goes as a string id.
            return _service.RunProcess(Guid.Parse(ProcessId), orderID, userNum.ToString(), bllManufactureProcess.UserName(userNum), status, null, null);
        }
    }
}
