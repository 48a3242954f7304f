using ALSAREL.Component.Tools.DotNetConfig;
using PeltaroWf.Engine.Core.Result;

namespace ALSAREL.Core.Bussiness.WFS
{
    /// <summary>
    /// 采购订单审批流程（设置项 ProcureProcessId，默认为 PeltaroWf/Process/ProcureOrder.xml），业务主键为订单号
    /// </summary>
    public class bllProcureProcess
    {
        /// <summary>
        /// 采购审批流程 GUID（设置项 ProcureProcessId）
        /// </summary>
        public string ProcureProcessId
        {
            get { return ConfigHelper.GetAppSettings("ProcureProcessId"); }
        }

        /// <summary>
        /// 当前用户（工号 userNum）以订单号启动审批流程；allUsers 为所选的下一步审批人，为空时用流程定义中的办理人
        /// </summary>
        public WfExecutedResult StartProcureProcess(string orderId, int userNum, string allUsers)
        {
            return WfRefer.Start(ProcureProcessId, orderId, "采购订单 " + orderId, allUsers);
        }
    }
}
