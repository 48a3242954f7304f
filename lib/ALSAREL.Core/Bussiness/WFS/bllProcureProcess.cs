using System;
using ALSAREL.Component.Data;
using ALSAREL.Component.Tools.DotNetConfig;
using PeltaroWf.Engine.Core.Result;
using PeltaroWf.Engine.Service;

namespace ALSAREL.Core.Bussiness.WFS
{
    /// <summary>
    /// 采购订单审批流程（流程定义 PeltaroWf/Process/ProcureOrder.xml，流程 GUID 为设置 ProcureProcessId）
    /// </summary>
    public class bllProcureProcess
    {
        /// <summary>
        /// 采购审批流程的 GUID（系统参数页“采购审批流程”）
        /// </summary>
        public string ProcureProcessId
        {
            get { return ConfigHelper.GetAppSettings("ProcureProcessId"); }
        }

        /// <summary>
        /// 以订单号启动审批流程；allUsers 为选人页面选出的下一步办理人，为空时用流程定义中的办理人
        /// </summary>
        public WfExecutedResult StartProcureProcess(string orderId, int userNum, string allUsers)
        {
            return new WorkflowService().StartProcess(Guid.Parse(ProcureProcessId), orderId, "采购订单" + orderId, userNum.ToString(), UserName(userNum), allUsers);
        }

        /// <summary>
        /// 工号对应的姓名，没有时为工号
        /// </summary>
        internal static string UserName(int userNum)
        {
            object name = DbHelper.Scalar("select USER_NAME from WELVALIA_USERINFO where USER_NUM=@USER_NUM", new { USER_NUM = userNum.ToString() });
            return name == null ? userNum.ToString() : name.ToString();
        }
    }
}
