/*
 * Handles shipping: listing an order's finished product lines and unsent spare parts, writing
 * delivery-instruction rows under a generated delivery number and flipping the source rows'
 * status, and undoing that. A delivery-list row's ORDER_ID holds the P_ID of its source line, and
 * DELIVERY_TYPE tells which table that line lives in (1 product line, 2 spare part), so the save
 * and cancel methods must agree on both. Shipping costs are attached to a delivery number and can
 * be tied to delivery-list rows through MKM_DELIVERY_COST_LIST, which is replaced wholesale per
 * cost. File-transfer records are plain rows keyed by P_ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.MKM
{
    /// <summary>
    /// 出货指示（MKM_DELIVERY_LIST）、发货费用（MKM_DELIVERY_COST）及其明细对应、发货资料传递记录。
    /// 可发的产品为完工入库（FINISH_NUM）且未发（DELIVERY_STATUS=0）的订单行，备件为 STATUS=0 的订单备件
    /// </summary>
    public class bllProductSendInstruction
    {
        /// <summary>
        /// Shared head of the per-delivery summaries. Callers append a where clause and group by
        /// DELIVERY_NO, so each delivery number gives one row: the instructing user and date are
        /// taken by max, the distinct source orders are joined into one comma-separated text, and
        /// ITEM_COUNT is the number of list rows.
        /// </summary>
        private const string Instructions = "select DELIVERY_NO, max(INSTRUCT_USER) as INSTRUCT_USER, max(INTRUCT_DATE) as INTRUCT_DATE, "
            + "group_concat(distinct MKM_ORDER_ID) as MKM_ORDER_ID, count(*) as ITEM_COUNT from MKM_DELIVERY_LIST ";

        /// <summary>
        /// 新出货单号：CH + 年月日 + 当天三位流水
        /// </summary>
        public string GetNewDeliveryNo()
        {
            // Uses the same daily three-digit scheme as the order number, with prefix CH; with no
            // delivery today the sequence starts at 1.
            string prefix = "CH" + DateTime.Today.ToString("yyyyMMdd");
            object max = DbHelper.Scalar("select max(DELIVERY_NO) from MKM_DELIVERY_LIST where DELIVERY_NO like @P", new { P = prefix + "___" });
            int seq = max == null ? 1 : int.Parse(max.ToString().Substring(prefix.Length)) + 1;
            return prefix + seq.ToString("000");
        }

        /// <summary>
        /// 订单已完工、未发的产品
        /// </summary>
        public DataTable GetOrderFinishedProduct(string orderID)
        {
            // Only lines with FINISH_NUM above zero and DELIVERY_STATUS 0 are offered. FINISH_NUM,
            // not the ordered quantity, is returned as PRODUCT_NUM, and the order join adds the
            // batch code.
            return DbHelper.Query("select d.ORDER_ID as MKM_ORDER_ID, o.BATCH_CODE, d.MATERIAL_ID, d.MATERIAL_NAME, d.MATERIAL_DSCR, d.P_ID, d.FINISH_NUM as PRODUCT_NUM "
                + "from MKM_ORDER_DETAIL d join MKM_ORDER o on o.ORDER_ID=d.ORDER_ID where d.ORDER_ID=@ID and d.FINISH_NUM>0 and d.DELIVERY_STATUS=0", new { ID = orderID });
        }

        /// <summary>
        /// 订单未发的备件
        /// </summary>
        public DataTable GetOrderNotSendAccessories(string orderID)
        {
            return DbHelper.Query("select a.ORDER_ID, o.BATCH_CODE, a.MATERIAL_ID, a.MATERIAL_NAME, a.SPEC_DSCR, a.P_ID, a.MATERIAL_NUM "
                + "from MKM_ORDER_ACCESSORY a join MKM_ORDER o on o.ORDER_ID=a.ORDER_ID where a.ORDER_ID=@ID and a.STATUS=0", new { ID = orderID });
        }

        /// <summary>
        /// 这些订单行是否都仍为该发货状态
        /// </summary>
        public bool CheckProductOrderStatus(List<string> ids, int status)
        {
            // Each ID costs one count query and must match exactly one row in that state. All
            // stops at the first failure and returns true for an empty list. This lets a caller
            // re-check, just before saving, that none of the chosen lines has been instructed in
            // the meantime.
            return ids.All(id => Convert.ToInt32(DbHelper.Scalar("select count(*) from MKM_ORDER_DETAIL where P_ID=@ID and DELIVERY_STATUS=@S", new { ID = id, S = status })) == 1);
        }

        /// <summary>
        /// 这些备件是否都仍为该发货状态
        /// </summary>
        public bool CheckAccessoriesStatus(List<string> ids, int status)
        {
            // Same rule for spare parts, using their STATUS column.
            return ids.All(id => Convert.ToInt32(DbHelper.Scalar("select count(*) from MKM_ORDER_ACCESSORY where P_ID=@ID and STATUS=@S", new { ID = id, S = status })) == 1);
        }

        /// <summary>
        /// 保存出货指示明细，来源产品行、备件标为已下出货指示
        /// </summary>
        public bool SaveDeliveryInstructionData(List<MKM_DELIVERY_LIST> list)
        {
            // Each item is inserted and its source row is marked straight away. If an insert
            // reports zero rows, the method returns false and stops, leaving the items before it
            // inserted and marked. Any DELIVERY_TYPE other than 1 is treated as a spare part here.
            foreach (MKM_DELIVERY_LIST item in list)
            {
                if (DbHelper.Insert("MKM_DELIVERY_LIST", item) == 0)
                {
                    return false;
                }
                DbHelper.Execute(item.DELIVERY_TYPE == 1 ? "update MKM_ORDER_DETAIL set DELIVERY_STATUS=1 where P_ID=@ID" : "update MKM_ORDER_ACCESSORY set STATUS=1 where P_ID=@ID", new { ID = item.ORDER_ID });
            }
            return true;
        }

        /// <summary>
        /// 撤销出货指示：来源产品行、备件恢复未发，删除明细
        /// </summary>
        public bool CancleDeliveryInstructionData(string deliveryNo)
        {
            // The two status resets must run before the delete, because they find the source rows
            // through the list rows. A delivery number with no rows changes nothing and returns
            // false.
            DbHelper.Execute("update MKM_ORDER_DETAIL d join MKM_DELIVERY_LIST l on l.ORDER_ID=d.P_ID and l.DELIVERY_TYPE=1 set d.DELIVERY_STATUS=0 where l.DELIVERY_NO=@NO", new { NO = deliveryNo });
            DbHelper.Execute("update MKM_ORDER_ACCESSORY a join MKM_DELIVERY_LIST l on l.ORDER_ID=a.P_ID and l.DELIVERY_TYPE=2 set a.STATUS=0 where l.DELIVERY_NO=@NO", new { NO = deliveryNo });
            return DbHelper.Execute("delete from MKM_DELIVERY_LIST where DELIVERY_NO=@NO", new { NO = deliveryNo }) > 0;
        }

        /// <summary>
        /// 用户在 [start, end] 日期内下的出货指示（每个出货单号一行）
        /// </summary>
        public DataTable GetTable(string userID, string start, string end)
        {
            // date() drops the time, so both bounds are whole days and both are included; start
            // and end are compared as date strings.
            return DbHelper.Query(Instructions + "where INSTRUCT_USER=@USER and date(INTRUCT_DATE) between @START and @END group by DELIVERY_NO order by DELIVERY_NO desc",
                new { USER = userID, START = start, END = end });
        }

        /// <summary>
        /// [start, end] 日期内的全部出货指示（每个出货单号一行）
        /// </summary>
        public DataTable GetTableForRecord(string start, string end)
        {
            return DbHelper.Query(Instructions + "where date(INTRUCT_DATE) between @START and @END group by DELIVERY_NO order by DELIVERY_NO desc", new { START = start, END = end });
        }

        /// <summary>
        /// 用户的有效订单中，有已完工未发产品或未发备件的
        /// </summary>
        public DataTable GetOrdersForDeliveryByUser(string userID)
        {
            // Products qualify only when finished and not yet instructed. Spare parts qualify only
            // when the order has a production notice or direct delivery (START_FLAG 2 or 4), so an
            // order with just a design notice shows up only for finished products.
            return DbHelper.Query("select o.* from MKM_ORDER o where o.CREATE_USER=@USER and o.STATUS='1' and (exists (select 1 from MKM_ORDER_DETAIL d where d.ORDER_ID=o.ORDER_ID and d.FINISH_NUM>0 and d.DELIVERY_STATUS=0) "
                + "or exists (select 1 from MKM_ORDER_ACCESSORY a where a.ORDER_ID=o.ORDER_ID and a.STATUS=0 and o.START_FLAG in (2,4))) order by o.CREATE_DATE desc", new { USER = userID });
        }

        /// <summary>
        /// 出货单的明细
        /// </summary>
        public DataTable GetDeliveryInstructionDetail(string deliveryNo)
        {
            return GetDeliveryList(deliveryNo);
        }

        /// <summary>
        /// 出货单的明细
        /// </summary>
        public DataTable GetDeliveryList(string deliveryNo)
        {
            // Product rows (type 1) come before spare parts, each group sorted by material.
            return DbHelper.Query("select * from MKM_DELIVERY_LIST where DELIVERY_NO=@NO order by DELIVERY_TYPE, MATERIAL_ID", new { NO = deliveryNo });
        }

        #region 发货费用

        public DataTable GetCost(string deliveryNo)
        {
            return DbHelper.Query("select * from MKM_DELIVERY_COST where DELIVERY_NO=@NO order by CREATE_DATE", new { NO = deliveryNo });
        }

        /// <summary>
        /// 新增发货费用（生成 P_ID）
        /// </summary>
        public bool AddCost(MKM_DELIVERY_COST model)
        {
            // Unlike AddAccessory, any P_ID already on the model is overwritten with a new GUID.
            model.P_ID = CommonHelper.GetGuid;
            return DbHelper.Insert("MKM_DELIVERY_COST", model) > 0;
        }

        public bool UpdateCost(MKM_DELIVERY_COST model)
        {
            return DbHelper.Update("MKM_DELIVERY_COST", model, "P_ID") > 0;
        }

        /// <summary>
        /// 删除发货费用及其明细对应
        /// </summary>
        public bool DeleteCost(MKM_DELIVERY_COST model)
        {
            // Relation rows are removed first so that none refer to a deleted cost; the result
            // reflects only the cost row.
            DbHelper.Execute("delete from MKM_DELIVERY_COST_LIST where COST_PID=@P_ID", new { model.P_ID });
            return DbHelper.Execute("delete from MKM_DELIVERY_COST where P_ID=@P_ID", new { model.P_ID }) > 0;
        }

        /// <summary>
        /// 发货费用所含的出货明细
        /// </summary>
        public IEnumerable<MKM_DELIVERY_COST_LIST> GetCostDeliveryRelation(string costPID)
        {
            return DbHelper.ToList<MKM_DELIVERY_COST_LIST>(DbHelper.Query("select * from MKM_DELIVERY_COST_LIST where COST_PID=@ID", new { ID = costPID }));
        }

        /// <summary>
        /// 替换发货费用所含的出货明细
        /// </summary>
        /// <returns>保存的条数</returns>
        public int SetCostDeliveryRelation(List<MKM_DELIVERY_COST_LIST> relation)
        {
            // Every cost that appears in the list first loses all its existing relations, then the
            // list is inserted, so the list fully replaces those costs' sets. An empty list
            // touches nothing and returns 0, and a cost absent from the list keeps its relations.
            foreach (string costPID in relation.Select(r => r.COST_PID).Distinct())
            {
                DbHelper.Execute("delete from MKM_DELIVERY_COST_LIST where COST_PID=@ID", new { ID = costPID });
            }
            // Sum of the per-row insert counts, so it equals the list length when every insert
            // succeeds.
            return relation.Sum(r => DbHelper.Insert("MKM_DELIVERY_COST_LIST", r));
        }

        #endregion

        #region 资料传递记录

        public DataTable GetFileListByDeliveryNo(string deliveryNo)
        {
            return DbHelper.Query("select * from MKM_FILE_TRANSFER_RECORD where DELIVERY_NO=@NO order by CREATE_DATE", new { NO = deliveryNo });
        }

        public bool AddFileTransferRecord(MKM_FILE_TRANSFER_RECORD model)
        {
            return DbHelper.Insert("MKM_FILE_TRANSFER_RECORD", model) > 0;
        }

        public bool UpdateFileTransferRecord(MKM_FILE_TRANSFER_RECORD model)
        {
            return DbHelper.Update("MKM_FILE_TRANSFER_RECORD", model, "P_ID") > 0;
        }

        public bool DeleteFileTransferRecord(MKM_FILE_TRANSFER_RECORD model)
        {
            return DbHelper.Execute("delete from MKM_FILE_TRANSFER_RECORD where P_ID=@P_ID", new { model.P_ID }) > 0;
        }

        #endregion
    }
}
