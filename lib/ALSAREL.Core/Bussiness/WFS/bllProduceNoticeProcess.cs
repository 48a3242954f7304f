/*
 * Starts and looks up the produce notice process, keyed by order number; a successful start also
 * updates MKM_ORDER and starts the order main process.
 */
using System;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;
using PeltaroWf.Engine.Core.Result;

namespace ALSAREL.Core.Bussiness.WFS
{
    /// <summary>
    /// 生产通知单流程（流程定义 PeltaroWf/Process/ProduceNotice.xml），业务主键为订单号
    /// </summary>
    public class bllProduceNoticeProcess
    {
        public const string ProduceNoticeProcessId = "b6d76ee6-4229-4e81-9671-8b54f8a664bf";

        /// <summary>
        /// 订单最近的生产通知单流程；没有时为 null
        /// </summary>
        public WFREFER GetProcess(string orderID)
        {
            return WfRefer.ByRecord(ProduceNoticeProcessId, orderID);
        }

        /// <summary>
        /// 发行生产通知单：启动流程并越过第一步，订单标为已发行生产通知单，订单主流程启动（进入工艺设计）
        /// </summary>
        public WfExecutedResult StartJumpFirstStep(string orderID, string nextUsers = null)
        {
            WfExecutedResult result = WfRefer.Start(ProduceNoticeProcessId, orderID, "生产通知单 " + orderID, nextUsers);
            // On success the flag is set first and the main process is started second; on failure
            // neither happens.
            if (result.Status == WfExecutedStatus.Success)
            {
                DbHelper.Execute("update MKM_ORDER set START_FLAG=2 where ORDER_ID=@ID", new { ID = orderID });
                // Starts the main process as the same current user, through bllMainProcess.
                new bllMainProcess().StartMainProcess(orderID);
            }
            return result;
        }
    }
}
