/*
 * Starts and looks up the after-sales material review process, keyed by the after-sales task
 * number, through WfRefer with a fixed process GUID.
 */
using ALSAREL.Core.Model;
using PeltaroWf.Engine.Core.Result;

namespace ALSAREL.Core.Bussiness.WFS
{
    /// <summary>
    /// 售后物料审核放行流程（流程定义 PeltaroWf/Process/AfterSale.xml），业务主键为售后任务单号
    /// </summary>
    public class bllAfterSaleProcess
    {
        public const string AfterSaleProcessId = "7d2a9c4e-1f3b-4a5d-8e6f-0b1c2d3e4f51";

        /// <summary>
        /// 当前用户以任务单号启动流程（办理人为流程定义中的办理人）
        /// </summary>
        public WfExecutedResult StartProcureProcess(string taskID, int userNum)
        {
            // Passing null for the next users leaves the choice to the process definition; the
            // title is "售后物料审核 " plus the task number.
            return WfRefer.Start(AfterSaleProcessId, taskID, "售后物料审核 " + taskID, null);
        }

        public WFREFER GetProcureProcess(int processInstanceID)
        {
            return WfRefer.ByInstance(processInstanceID);
        }
    }
}
