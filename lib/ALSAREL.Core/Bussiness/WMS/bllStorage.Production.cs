/*
 * Handles stock receipt for production tasks by reusing the bllStorage receipt helpers with
 * ORDER_TYPE 2. Receiving marks each pending order as received, writes the WMS_STORAGE detail that
 * shares its P_ID, and then adds that detail to stock. Cancelling reverses these steps in order:
 * it resets the status, takes the stock back and deletes the details.
 */
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.WMS
{
    /// <summary>
    /// 生产任务入库：质量检验合格后生成的待入库单（WMS_STORAGE_ORDER，ORDER_TYPE 2，ORDER_ID 为任务号）入库为同 P_ID 的入库明细，计入成品库存
    /// </summary>
    public partial class bllStorage
    {
        /// <summary>
        /// 待入库的生产任务
        /// </summary>
        public DataTable GetProductionNeedStorageList()
        {
            return NeedStorageList(2);
        }

        /// <summary>
        /// 入库日期在 start..end 的生产入库明细
        /// </summary>
        public DataTable GetCompleteProductionStorageList(string start, string end)
        {
            return CompleteStorageList(2, start, end);
        }

        /// <summary>
        /// 入库：每行写入库明细并计入物料默认仓库的库存，待入库单改为已入库
        /// </summary>
        public bool SaveProductionStorageInfo(List<WMS_STORAGE> rows, string userId)
        {
            if (rows == null || rows.Count == 0) return false;
            foreach (WMS_STORAGE r in rows)
            {
                // The loop stops at the first row that is already received. Rows processed before
                // it stay received and stocked.
                if (!Receive(r.P_ID, r.STORAGE_NUM, userId)) return false;
                MoveStock(r.P_ID, 1);
            }
            return true;
        }

        /// <summary>
        /// 撤销入库：库存扣回，删除入库明细，待入库单回到待入库
        /// </summary>
        public bool CancelProductionStorageInfo(List<WMS_STORAGE> rows)
        {
            // The status reset runs first. If any row was not received, the method returns false
            // before stock is touched, but rows earlier in the list have already gone back to
            // pending.
            if (!CancelPurchaseStorageInfo(rows)) return false;
            CancelUpdatePriceAndInventory(rows);
            return true;
        }

        /// <summary>
        /// 任务所属销售订单（列 0）及其是否已无未完成任务（列 1：0 全部完成）
        /// </summary>
        public DataTable GetSaleOrderStatusByTask(string orderId)
        {
            // Count example: three tasks under the sales order, one of them not in status J9,
            // gives 1. An unknown task, or one without MKM_ORDER_ID, returns null instead of an
            // empty table.
            DataTable dt = DbHelper.Query("select o.MKM_ORDER_ID, (select count(*) from MMS_ORDER t where t.MKM_ORDER_ID=o.MKM_ORDER_ID and ifnull(t.STATUS,'')<>'J9') from MMS_ORDER o where o.ORDER_ID=@ID and o.MKM_ORDER_ID is not null", new { ID = orderId });
            return dt.Rows.Count == 0 ? null : dt;
        }
    }
}
