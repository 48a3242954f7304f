/*
 * Starts and looks up the delivery process, keyed by delivery note number; unlike the other
 * process classes, its GUID comes from the app setting DeliveryProcessId.
 */
using System;
using ALSAREL.Component.Tools.DotNetConfig;
using ALSAREL.Core.Model;
using PeltaroWf.Engine.Core.Result;

namespace ALSAREL.Core.Bussiness.WFS
{
    /// <summary>
    /// 发货流程（设置项 DeliveryProcessId，默认为 PeltaroWf/Process/Delivery.xml），业务主键为出货单号
    /// </summary>
    public class bllDeliveryProcess
    {
        /// <summary>
        /// 发货流程 GUID（设置项 DeliveryProcessId）
        /// </summary>
        public string DeliveryProcessId
        {
            // Read on every access; the value must be a GUID string because WfRefer parses it.
            get { return ConfigHelper.GetAppSettings("DeliveryProcessId"); }
        }

        /// <summary>
        /// 流程实例对应的出货单（RECORDGUID 为出货单号）
        /// </summary>
        public WFREFER GetProcess(int processInstanceID)
        {
            return WfRefer.ByInstance(processInstanceID);
        }

        /// <summary>
        /// 出货指示后启动发货流程并越过第一步，任务派给所选的人
        /// </summary>
        public WfExecutedResult StartJumpFirstStep(string deliveryNo, object variables, string nextUsers)
        {
            // The title is "出货指示 " plus the delivery number, and nextUsers receive the next task.
            return WfRefer.Start(DeliveryProcessId, deliveryNo, "出货指示 " + deliveryNo, nextUsers);
        }
    }
}
