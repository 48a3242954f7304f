/*
 * Reads a single order line by P_ID and rewrites the bill quantity rows of an order line; the
 * ORDER_ID column of MMS_ORDER_BILL_NUM holds the order line's P_ID.
 */
using System;
using System.Collections.Generic;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.MMS
{
    /// <summary>
    /// 生产业务类：订单行与料单需求数量
    /// </summary>
    public partial class bllManufacture
    {
        /// <summary>
        /// 取得一个订单行；没有时返回 null
        /// </summary>
        /// <param name="pID">订单行ID</param>
        public MKM_ORDER_DETAIL GetMkmOrderDetail(string pID)
        {
            return DbHelper.First<MKM_ORDER_DETAIL>(DbHelper.Query("select * from MKM_ORDER_DETAIL where P_ID=@P_ID", new { P_ID = pID }));
        }

        /// <summary>
        /// 重写订单行的料单需求数量：先删除该订单行原有的，再逐行新增
        /// </summary>
        /// <returns>新增的行数</returns>
        public int AddALLBill(string orderDetailPId, List<MMS_ORDER_BILL_NUM> l)
        {
            // Existing rows are removed even when the list is empty, so an empty list clears the
            // line's quantities and returns 0.
            DbHelper.Execute("delete from MMS_ORDER_BILL_NUM where ORDER_ID=@ORDER_ID", new { ORDER_ID = orderDetailPId });
            int count = 0;
            foreach (MMS_ORDER_BILL_NUM m in l)
            {
                count += DbHelper.Insert("MMS_ORDER_BILL_NUM", m);
            }
            return count;
        }
    }
}
