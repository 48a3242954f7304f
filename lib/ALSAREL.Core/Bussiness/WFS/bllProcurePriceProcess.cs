using ALSAREL.Core.Model;
using PeltaroWf.Engine.Core.Result;

namespace ALSAREL.Core.Bussiness.WFS
{
    /// <summary>
    /// 采购询价审批流程（PeltaroWf/Process/ProcurePrice.xml），业务主键为询价单 ID；审批人的任务表单为 PMS/PriceQueryCheck.aspx
    /// </summary>
    public class bllProcurePriceProcess
    {
        /// <summary>
        /// 询价审批流程的 GUID
        /// </summary>
        public const string ProcurePriceProcessId = "5a39ad9b-0220-463e-a6dd-bc9c9b2a07b9";

        /// <summary>
        /// 当前用户（工号 userNum）以询价单 ID 启动审批流程，title 为待办中显示的业务名称；审批人为流程定义中的办理人
        /// </summary>
        public WfExecutedResult StartProcureProcess(string inquiryId, int userNum, string title)
        {
            return WfRefer.Start(ProcurePriceProcessId, inquiryId, title, null);
        }

        /// <summary>
        /// 流程实例对应的询价单（RECORDGUID 为询价单 ID）；没有该实例时为 null
        /// </summary>
        public WFREFER GetProcureProcess(int processInstanceId)
        {
            return WfRefer.ByInstance(processInstanceId);
        }
    }
}
