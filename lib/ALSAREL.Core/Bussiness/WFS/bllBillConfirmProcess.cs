/*
 * Drives the bill confirmation process. Its record id is a design batch "lineId#submitTime", so
 * one order line can have many instances. Starting goes through WfRefer as the current user.
 * Send-back and run call the workflow service directly with the given user number and the name
 * from bllManufactureProcess.UserName. Per-line lookups query WfProcessInstance with a prefix
 * match on the line id.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Bussiness.MMS;
using ALSAREL.Core.Model;
using PeltaroWf.Engine.Core.Result;
using PeltaroWf.Engine.Service;
using PeltaroWf.Engine.Xpdl;

namespace ALSAREL.Core.Bussiness.WFS
{
    /// <summary>
    /// 料单确认流程（lib/PeltaroWf/Process/BillConfirmProcess.xml）：业务记录为设计批次号“订单行ID#提交时间”
    /// </summary>
    public class bllBillConfirmProcess
    {
        private const string ProcessId = "ddea859b-6d1d-463e-b065-fec72a95c99b";

        /// <summary>
        /// One service is created per object and reused by every method.
        /// </summary>
        private readonly WorkflowService _service = new WorkflowService();

        /// <summary>
        /// 料单确认流程 GUID
        /// </summary>
        public string BillConfirmProcessId
        {
            get { return ProcessId; }
        }

        /// <summary>
        /// 当前用户提交设计批次，流程进入料单确认
        /// </summary>
        public WfExecutedResult StartBillConfirmProcess(string recordGuid, object x, object y, string appName, string allUsers)
        {
            // An empty appName falls back to "料单确认 " plus the batch id as title.
            return WfRefer.Start(ProcessId, recordGuid, string.IsNullOrEmpty(appName) ? "料单确认 " + recordGuid : appName, allUsers);
        }

        /// <summary>
        /// 订单行各次提交的确认流程：设计批次、所在步骤、流程状态、提交人与时间
        /// </summary>
        public DataTable GetAllBillConfimStatusByRecordGuid(string linePID)
        {
            // like concat(@LINE, '#%') matches every batch of the line: line "L1" matches "L1#..."
            // but not "L10#...", because "#" must follow the id at once. Newest instances come
            // first by ID.
            return DbHelper.Query("select ID PROCESSINSTANCEID, RecordGUID RECORDGUID, ActivityName ACTIVITY_NAME, ProcessState PROCESS_STATE, CreatedByUserName CREATE_USER, CreatedDateTime CREATE_DATE"
                + " from WfProcessInstance where ProcessGUID=@GUID and RecordGUID like concat(@LINE, '#%') order by ID desc", new { GUID = ProcessId, LINE = linePID });
        }

        /// <summary>
        /// 流程实例对应的设计批次
        /// </summary>
        public WFREFER BillConfirmProcess(int processInstanceID)
        {
            return WfRefer.ByInstance(processInstanceID);
        }

        /// <summary>
        /// 某状态之后的状态；没有时返回 null
        /// </summary>
        public string GetNextStatusCode(string status, object x)
        {
            // Asks the process definition for the activity after status; null when status is the
            // last one.
            ActivityEntity next = _service.GetNextActivity(Guid.Parse(ProcessId), status, null);
            return next == null ? null : next.ActivityCode;
        }

        /// <summary>
        /// 设计批次从状态 fromStatus 退回上一步
        /// </summary>
        public WfExecutedResult SendBackBillConfirmProcess(string designBatchID, int userNum, string fromStatus)
        {
            // The user number goes to the engine as a string id.
            return _service.SendBackProcess(Guid.Parse(ProcessId), designBatchID, userNum.ToString(), bllManufactureProcess.UserName(userNum), fromStatus);
        }

        /// <summary>
        /// 订单行最近一次提交的确认流程按按钮编码办理：F1 退回上一步，其余（F2）提交下一步
        /// </summary>
        public WfExecutedResult RunBillConfirmProcess(string linePID, int userNum, string buttonCode, object x)
        {
            // Picks the line's newest batch, the one with the highest instance ID, so earlier
            // submissions are never acted on here.
            string record = Convert.ToString(DbHelper.Scalar("select RecordGUID from WfProcessInstance where ProcessGUID=@GUID and RecordGUID like concat(@LINE, '#%') order by ID desc limit 1",
                new { GUID = ProcessId, LINE = linePID }));
            string userName = bllManufactureProcess.UserName(userNum);
            // Only exactly "F1" sends back; every other code, null included, runs the process
            // forward.
            return buttonCode == "F1"
                ? _service.SendBackProcess(Guid.Parse(ProcessId), record, userNum.ToString(), userName, null)
                : _service.RunProcess(Guid.Parse(ProcessId), record, userNum.ToString(), userName, null, null, null);
        }
    }
}
