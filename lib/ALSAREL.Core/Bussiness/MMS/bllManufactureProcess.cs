/*
 * Keeps one workflow process for production tasks and copies its current step into
 * MMS_ORDER.STATUS. Start, run and send-back each call the workflow service with the process GUID,
 * the order ID as business key, and a user number with its display name. Each then passes through
 * Synchronize, which reads the current activity code back from the process instance and writes it
 * to the task row, but only when the workflow call reports success. ReverseMainProcess reads the
 * stored status first, so it relies on that earlier synchronisation.
 */
using System;
using System.Collections.Generic;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;
using PeltaroWf.Engine.Core.Result;
using PeltaroWf.Engine.Service;
using PeltaroWf.Engine.Xpdl;

namespace ALSAREL.Core.Bussiness.MMS
{
    /// <summary>
    /// 生产流程（lib/PeltaroWf/Process/ManufactureProcess.xml）：业务记录为生产任务号，
    /// 流程每走一步，任务状态 MMS_ORDER.STATUS 随之改为当前步骤编码。
    /// </summary>
    public class bllManufactureProcess
    {
        /// <summary>
        /// Every method addresses this one process definition and parses it with Guid.Parse on each
        /// call, so the value must stay a valid GUID string.
        /// </summary>
        private const string ProcessId = "5fc37c06-f2c8-40cf-8c1f-607d1be73719";

        /// <summary>
        /// One service instance per object, shared by all the calls made on it.
        /// </summary>
        private readonly WorkflowService _service = new WorkflowService();

        /// <summary>
        /// 生产流程 GUID
        /// </summary>
        public string ManufactrueProcessId
        {
            get { return ProcessId; }
        }

        /// <summary>
        /// 某状态之后流程走到的状态；没有时返回 null
        /// </summary>
        /// <param name="status">当前状态编码</param>
        /// <param name="variables">流转条件变量（如 TaskType）</param>
        public string GetNextStatusCode(string status, IDictionary<string, string> variables = null)
        {
            // The service picks the following activity from status and the condition variables,
            // and null variables are passed through unchanged; a null activity becomes a null
            // code.
            ActivityEntity next = _service.GetNextActivity(Guid.Parse(ProcessId), status, variables);
            return next == null ? null : next.ActivityCode;
        }

        /// <summary>
        /// 启动任务的生产流程：新建任务提交后进入拆分排产
        /// </summary>
        internal WfExecutedResult StartManufactureProcess(string orderID, int userNum)
        {
            // The order ID is the business key and the title is the fixed prefix plus that ID, so
            // later run and send-back calls find the instance by the same order ID.
            WfExecutedResult result = _service.StartProcess(Guid.Parse(ProcessId), orderID, "生产任务" + orderID, userNum.ToString(), UserName(userNum), null);
            return Synchronize(orderID, result);
        }

        /// <summary>
        /// 任务从状态 status 走到下一步
        /// </summary>
        public WfExecutedResult RunManufactureProcess(string orderID, int userNum, string status, IDictionary<string, string> variables = null)
        {
            // The status argument is the step being left; the service chooses the next one, and
            // Synchronize reads the result back rather than trusting the argument.
            WfExecutedResult result = _service.RunProcess(Guid.Parse(ProcessId), orderID, userNum.ToString(), UserName(userNum), status, null, variables);
            return Synchronize(orderID, result);
        }

        /// <summary>
        /// 任务从状态 fromStatus 退回上一步
        /// </summary>
        public WfExecutedResult SendBackManufactrueProcess(string orderID, int userNum, string fromStatus)
        {
            WfExecutedResult result = _service.SendBackProcess(Guid.Parse(ProcessId), orderID, userNum.ToString(), UserName(userNum), fromStatus);
            return Synchronize(orderID, result);
        }

        /// <summary>
        /// 任务从当前状态退回上一步（撤销检验判定时）
        /// </summary>
        public void ReverseMainProcess(string orderID)
        {
            int userNum;
            // If the current user's number is not numeric, TryParse leaves userNum at 0, which
            // UserName maps to the administrator name when no user row exists.
            int.TryParse(Component.Tools.DotNetUser.GetUser().UserNum, out userNum);
            // The starting step is the status last written to the task row, so this goes back
            // exactly one step from where Synchronize left it.
            SendBackManufactrueProcess(orderID, userNum, GetManufactrueProcess(orderID).STATUS);
        }

        /// <summary>
        /// 任务（STATUS 为当前状态）
        /// </summary>
        public MMS_ORDER GetManufactrueProcess(string orderID)
        {
            return new bllManufacture().GetTaskById(orderID);
        }

        /// <summary>
        /// 流程操作成功后，任务状态改为流程当前步骤
        /// </summary>
        private WfExecutedResult Synchronize(string orderID, WfExecutedResult result)
        {
            // On any other result the task row is left untouched and the result is still returned,
            // so callers must check Status themselves.
            if (result.Status == WfExecutedStatus.Success)
            {
                DbHelper.Execute("update MMS_ORDER set STATUS=@STATUS where ORDER_ID=@ORDER_ID",
                    new { STATUS = _service.GetProcessInstance(Guid.Parse(ProcessId), orderID).ActivityCode, ORDER_ID = orderID });
            }
            return result;
        }

        /// <summary>
        /// 工号对应的姓名（管理员工号 0）
        /// </summary>
        internal static string UserName(int userNum)
        {
            object name = DbHelper.Scalar("select USER_NAME from WELVALIA_USERINFO where USER_NUM=@USER_NUM", new { USER_NUM = userNum.ToString() });
            // The name comes from the stored row first, then "系统管理员" for number 0, then the number
            // as text; for example, user 17 with no row gives "17".
            return name == null ? (userNum == 0 ? "系统管理员" : userNum.ToString()) : name.ToString();
        }
    }
}
