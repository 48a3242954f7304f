/*
 * Starts and looks up the order design process, keyed by order number, and on a successful start
 * marks the order in MKM_ORDER as having a design notice.
 */
using System;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;
using PeltaroWf.Engine.Core.Result;

namespace ALSAREL.Core.Bussiness.WFS
{
    /// <summary>
    /// 订单设计流程（流程定义 PeltaroWf/Process/OrderDesign.xml），业务主键为订单号
    /// </summary>
    public class bllOrderDesignProcess
    {
        public const string OrderDesignProcessId = "065849a4-b431-4c95-9eff-2ceb7f217cd3";

        /// <summary>
        /// 流程实例对应的订单（RECORDGUID 为订单号）
        /// </summary>
        public WFREFER GetProcess(int processInstanceID)
        {
            return WfRefer.ByInstance(processInstanceID);
        }

        /// <summary>
        /// 订单最近的设计流程；没有时为 null
        /// </summary>
        public WFREFER GetProcess(string orderID)
        {
            // Returns the order's latest design instance, or null when none exists.
            return WfRefer.ByRecord(OrderDesignProcessId, orderID);
        }

        /// <summary>
        /// 发行设计通知单：启动设计流程，订单标为已发行设计通知单
        /// </summary>
        public WfExecutedResult StartOrderDesignProcess(string orderID)
        {
            WfExecutedResult result = WfRefer.Start(OrderDesignProcessId, orderID, "设计通知单 " + orderID, null);
            // The flag is written only on success, so a failed start leaves the order untouched.
            if (result.Status == WfExecutedStatus.Success)
            {
                // START_FLAG 1 marks the design notice; the produce notice process sets 2.
                DbHelper.Execute("update MKM_ORDER set START_FLAG=1 where ORDER_ID=@ID", new { ID = orderID });
            }
            return result;
        }
    }
}
