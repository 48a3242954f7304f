/*
 * Drives task-based outbound for production. SaveOutboundInfo and CancelOutboundInfo move each
 * order row's OUTBOUND_NUM out of or back into stock at the material's default warehouse. They
 * also write or delete WMS_OUTBOUND detail rows and flip STATUS. Both pick their rows by the
 * ISOUTBOUND column (是/否) from GetMaterialListByOrderId and change stock through MoveOrderStock.
 */
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.WMS
{
    /// <summary>
    /// 生产任务出库：物料预约生成的出库单（WMS_OUTBOUND_ORDER，ORDER_TYPE 0，ORDER_ID 为任务号，OUTBOUND_NUM 为预约出库量，STATUS 0 未出库 1 已出库）
    /// </summary>
    public partial class bllOutbound
    {
        /// <summary>
        /// Callers append the from clause and a group by o.ORDER_ID, so CREATE_DATE is the earliest
        /// row of each task.
        /// </summary>
        private const string OrderColumns = "select o.ORDER_ID, t.BATCH_CODE, t.MATERIAL_ID, t.MATERIAL_NAME, t.SPEC_DSCR, t.MATERIAL_NUM, min(o.CREATE_DATE) CREATE_DATE";

        /// <summary>
        /// 有未出库行的任务
        /// </summary>
        public DataTable GetNeedOutboundList()
        {
            return DbHelper.Query(OrderColumns + " from WMS_OUTBOUND_ORDER o left join MMS_ORDER t on t.ORDER_ID=o.ORDER_ID where o.ORDER_TYPE=0 and o.STATUS=0 group by o.ORDER_ID order by CREATE_DATE");
        }

        /// <summary>
        /// 出库日期在 start..end 的已出库任务
        /// </summary>
        public DataTable GetCompleteDeliveryList(string start, string end)
        {
            // Only tasks whose latest matching outbound detail date falls between start and end,
            // inclusive, are kept.
            return DbHelper.Query(OrderColumns + ", max(w.OUTBOUND_DATE) OUTBOUND_DATE from WMS_OUTBOUND_ORDER o join WMS_OUTBOUND w on w.ORDER_ID=o.ORDER_ID and w.MATERIAL_ID=o.MATERIAL_ID "
                + "left join MMS_ORDER t on t.ORDER_ID=o.ORDER_ID where o.STATUS=1 group by o.ORDER_ID having date(max(w.OUTBOUND_DATE)) between @START and @END order by OUTBOUND_DATE desc", new { START = start, END = end });
        }

        /// <summary>
        /// 任务的出库物料及其在物料默认仓库的库存、已分配量、可分配量
        /// </summary>
        public DataTable GetMaterialListByOrderId(string orderId)
        {
            // Stock comes from the single inventory row at the material's default warehouse, and
            // INVENTORY_NUM is null when that row is missing. ENABLED_NUM is AMOUNT minus
            // DISTRIBUTE_NUM.
            return DbHelper.Query("select o.P_ID, o.ORDER_ID, case o.STATUS when 1 then '是' else '否' end ISOUTBOUND, o.MATERIAL_ID, o.MATERIAL_NAME, o.OUTBOUND_NUM, i.AMOUNT INVENTORY_NUM, i.DISTRIBUTE_NUM, "
                + "i.AMOUNT-i.DISTRIBUTE_NUM ENABLED_NUM, m.SPEC_DSCR, m.TEXTURE_DSCR, m.MATERIAL_LENGTH from WMS_OUTBOUND_ORDER o left join BOM_MATERIAL m on m.MATERIAL_ID=o.MATERIAL_ID "
                + "left join WMS_INVENTORY i on i.MATERIAL_ID=o.MATERIAL_ID and i.WAREHOUSE_ID=cast(m.Warehouse_id as char) where o.ORDER_ID=@ID and o.ORDER_TYPE=0 order by o.SEQ_NO", new { ID = orderId });
        }

        /// <summary>
        /// 出库：任务的未出库行从物料默认仓库的库存扣减出库量并写出库明细；任一行超出库存时整单不出库、结果为 false
        /// </summary>
        public bool SaveOutboundInfo(List<WMS_OUTBOUND_ORDER> rows, string userId)
        {
            if (rows == null || rows.Count == 0) return false;
            foreach (WMS_OUTBOUND_ORDER r in rows)
            {
                DataTable lines = GetMaterialListByOrderId(r.ORDER_ID);
                // Validation covers all tasks before any write. A task with nothing pending
                // returns false with nothing changed. So does a pending row with no stock row, or
                // with stock below OUTBOUND_NUM (for example 8 against 10).
                if (lines.Select("ISOUTBOUND='否'").Length == 0 || lines.Select("ISOUTBOUND='否' and (INVENTORY_NUM is null or INVENTORY_NUM<OUTBOUND_NUM)").Length > 0) return false;
            }
            // The rows are re-read for each task, and every pending row is handled in turn: stock
            // is deducted, a detail row is inserted by copying the order row (APPOINT_NUM comes
            // from MATERIAL_NUM), then STATUS is set to 1.
            foreach (WMS_OUTBOUND_ORDER r in rows)
                foreach (DataRow line in GetMaterialListByOrderId(r.ORDER_ID).Select("ISOUTBOUND='否'"))
                {
                    object param = new { ID = line["P_ID"], ORDER = r.ORDER_ID, USER = userId };
                    MoveOrderStock(line["P_ID"], r.ORDER_ID, -1);
                    DbHelper.Execute("insert into WMS_OUTBOUND (P_ID, ORDER_ID, MATERIAL_ID, MATERIAL_NAME, OUTBOUND_NUM, APPOINT_NUM, OUTBOUND_DATE, OUTBOUND_USER, create_user_id, create_user_name) "
                        + "select uuid(), ORDER_ID, MATERIAL_ID, MATERIAL_NAME, OUTBOUND_NUM, MATERIAL_NUM, now(), @USER, @USER, (select USER_NAME from WELVALIA_USERINFO where USER_ID=@USER) "
                        + "from WMS_OUTBOUND_ORDER where P_ID=@ID and ORDER_ID=@ORDER", param);
                    DbHelper.Execute("update WMS_OUTBOUND_ORDER set STATUS=1 where P_ID=@ID and ORDER_ID=@ORDER", param);
                }
            return true;
        }

        /// <summary>
        /// 撤销出库：任务的已出库行出库量退回库存，删除其出库明细，行回到未出库
        /// </summary>
        public bool CancelOutboundInfo(List<WMS_OUTBOUND_ORDER> rows)
        {
            if (rows == null || rows.Count == 0) return false;
            foreach (WMS_OUTBOUND_ORDER r in rows)
            {
                DataRow[] lines = GetMaterialListByOrderId(r.ORDER_ID).Select("ISOUTBOUND='是'");
                // A task with no rows already out returns false at this point.
                if (lines.Length == 0) return false;
                foreach (DataRow line in lines)
                {
                    object param = new { ID = line["P_ID"], ORDER = r.ORDER_ID };
                    MoveOrderStock(line["P_ID"], r.ORDER_ID, 1);
                    // Deletes every WMS_OUTBOUND row of the task that has this row's material.
                    DbHelper.Execute("delete w from WMS_OUTBOUND w join WMS_OUTBOUND_ORDER o on o.ORDER_ID=w.ORDER_ID and o.MATERIAL_ID=w.MATERIAL_ID where o.P_ID=@ID and o.ORDER_ID=@ORDER", param);
                    DbHelper.Execute("update WMS_OUTBOUND_ORDER set STATUS=0 where P_ID=@ID and ORDER_ID=@ORDER", param);
                }
            }
            return true;
        }

        /// <summary>
        /// 出库单行的出库量乘 sign 计入物料默认仓库的库存
        /// </summary>
        private static void MoveOrderStock(object pId, string orderId, int sign)
        {
            // Only the inventory row at the material's default warehouse changes, by sign ×
            // OUTBOUND_NUM; for example, AMOUNT 50 with OUTBOUND_NUM 12 and sign -1 gives 38.
            // Without such a row nothing changes.
            DbHelper.Execute("update WMS_INVENTORY i join BOM_MATERIAL m on m.MATERIAL_ID=i.MATERIAL_ID and i.WAREHOUSE_ID=cast(m.Warehouse_id as char) "
                + "join WMS_OUTBOUND_ORDER o on o.MATERIAL_ID=i.MATERIAL_ID and o.P_ID=@ID and o.ORDER_ID=@ORDER set i.AMOUNT=i.AMOUNT+@SIGN*o.OUTBOUND_NUM", new { ID = pId, ORDER = orderId, SIGN = sign });
        }
    }
}
