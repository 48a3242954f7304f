/*
 * Starts and looks up the after-sales spare-part material process, with the after-sales task
 * number as business record; both calls go through WfRefer with this class's fixed process GUID.
 */
using ALSAREL.Core.Model;
using PeltaroWf.Engine.Core.Result;

namespace ALSAREL.Core.Bussiness.WFS
{
    /// <summary>
    /// 售后备件物料流程（流程定义 PeltaroWf/Process/AfterMaterial.xml），业务主键为售后任务单号
    /// </summary>
    public class bllAfterMaterialProcess
    {
        public string PTMMaterialProcessId
        {
            // Passed as the process GUID to every WfRefer call from this class.
            get { return "3c5e1f0a-8b2d-4e6f-9a71-2d4b6c8e0f13"; }
        }

        /// <summary>
        /// 当前用户以任务单号启动流程；allUsers 为所选的下一步办理人，为空时用流程定义中的办理人
        /// </summary>
        public WfExecutedResult StartProcureProcess(string taskID, int userNum, string allUsers)
        {
            // The instance title is "售后备件 " followed by the task number.
            return WfRefer.Start(PTMMaterialProcessId, taskID, "售后备件 " + taskID, allUsers);
        }

        /// <summary>
        /// 流程实例对应的任务单（RECORDGUID）
        /// </summary>
        public WFREFER GetProcureProcess(int processInstanceID)
        {
            return WfRefer.ByInstance(processInstanceID);
        }
    }
}
