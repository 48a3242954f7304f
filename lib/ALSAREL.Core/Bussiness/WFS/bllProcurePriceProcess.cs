using System;
using ALSAREL.Core.Model;
using PeltaroWf.Engine.Business.Entity;
using PeltaroWf.Engine.Core.Result;
using PeltaroWf.Engine.Service;

namespace ALSAREL.Core.Bussiness.WFS
{
    /// <summary>
    /// 采购询价审批流程（流程定义 PeltaroWf/Process/ProcurePrice.xml）；审批人的任务表单为 PMS/PriceQueryCheck.aspx
    /// </summary>
    public class bllProcurePriceProcess
    {
        /// <summary>
        /// 询价审批流程的 GUID
        /// </summary>
        public const string ProcurePriceProcessId = "5a39ad9b-0220-463e-a6dd-bc9c9b2a07b9";

        /// <summary>
        /// 以询价单 ID 启动审批流程，title 为待办中显示的业务名称
        /// </summary>
        public WfExecutedResult StartProcureProcess(string inquiryId, int userNum, string title)
        {
            return new WorkflowService().StartProcess(Guid.Parse(ProcurePriceProcessId), inquiryId, title, userNum.ToString(), bllProcureProcess.UserName(userNum), null);
        }

        /// <summary>
        /// 按流程实例 ID 取流程实例（RECORDGUID 为询价单 ID）；没有时返回 null
        /// </summary>
        public WfProcessInstance GetProcureProcess(int processInstanceId)
        {
            ProcessInstanceEntity instance = new WorkflowService().GetProcessInstance(processInstanceId);
            return instance == null ? null : new WfProcessInstance { ID = instance.ID, RECORDGUID = instance.RecordGUID };
        }
    }
}
