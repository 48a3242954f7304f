/*
 * Supplies raw data for order costing. It returns order lines joined with their orders within a
 * creation-date range, the process steps of an order line, and the delivery cost records linked to
 * a batch. No amounts are computed here.
 */
using System.Collections.Generic;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 订单成本：订单行、设计工序（人工）、发货费用（运费）
    /// </summary>
    public class bllCost
    {
        /// <summary>
        /// 下单时间在 [from, toExclusive) 内的订单行（成本由页面计算）
        /// </summary>
        public List<Cost> GetUserRecentOrder(string from, string toExclusive)
        {
            // Half-open range: CREATE_DATE equal to toExclusive is left out. Both bounds are
            // passed as strings and compared by the database. Newest orders come first.
            return DbHelper.ToList<Cost>(DbHelper.Query("select d.P_ID, o.ORDER_ID, o.BATCH_CODE, o.CUSTOMER, o.PROJECT_NAME, d.MATERIAL_ID, d.MATERIAL_NAME, d.MATERIAL_NUM, o.CREATE_DATE "
                + "from MKM_ORDER o join MKM_ORDER_DETAIL d on d.ORDER_ID=o.ORDER_ID where o.CREATE_DATE >= @from and o.CREATE_DATE < @toExclusive order by o.CREATE_DATE desc, o.ORDER_ID",
                new { from, toExclusive }));
        }

        /// <summary>
        /// 订单行的设计工序（工时 HOUR、工时单价 HOUR_COST）
        /// </summary>
        public List<MMS_ORDER_PROCESS> GetMMS_ORDER_PROCESS(string pId)
        {
            // pId is matched against MMS_ORDER_PROCESS.ORDER_ID, and steps are returned in SEQ_NO
            // order.
            return DbHelper.ToList<MMS_ORDER_PROCESS>(DbHelper.Query("select * from MMS_ORDER_PROCESS where ORDER_ID=@pId order by SEQ_NO", new { pId }));
        }

        /// <summary>
        /// 工序明细（同 GetMMS_ORDER_PROCESS）
        /// </summary>
        public List<MMS_ORDER_PROCESS> GetProcess(string pId)
        {
            return GetMMS_ORDER_PROCESS(pId);
        }

        /// <summary>
        /// 出货明细含该批次的发货费用
        /// </summary>
        public List<MKM_DELIVERY_COST> GetMKM_DELIVERY_COST(string batchCode)
        {
            // A cost is linked to a batch through MKM_DELIVERY_COST_LIST and MKM_DELIVERY_LIST.
            // exists returns each cost once, even when several of its delivery lines belong to the
            // batch.
            return DbHelper.ToList<MKM_DELIVERY_COST>(DbHelper.Query("select c.* from MKM_DELIVERY_COST c where exists (select 1 from MKM_DELIVERY_COST_LIST cl "
                + "join MKM_DELIVERY_LIST l on l.P_ID=cl.LIST_PID where cl.COST_PID=c.P_ID and l.BATCH_CODE=@batchCode) order by c.SEND_DATE", new { batchCode }));
        }
    }
}
