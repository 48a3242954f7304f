/*
 * Manages contracts and the single pointer to them from MKM_ORDER.CONTRACT_ID. Queries join orders
 * back to contracts, while add, update and delete keep that pointer in step, either through
 * LinkOrder or by clearing it.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.MKM
{
    /// <summary>
    /// 合同（CTM_CONTRACT）；订单的 MKM_ORDER.CONTRACT_ID 指向合同 P_ID
    /// </summary>
    public class bllContract
    {
        /// <summary>
        /// 创建时间在 [start, end) 内的合同及其订单号
        /// </summary>
        public DataTable GetTables(DateTime start, DateTime end)
        {
            // The left join also lists contracts without an order, with null ORDER_ID; start is
            // inclusive and end exclusive.
            return DbHelper.Query("select c.*, o.ORDER_ID from CTM_CONTRACT c left join MKM_ORDER o on o.CONTRACT_ID=c.P_ID "
                + "where c.CREATE_DATE>=@START and c.CREATE_DATE<@END order by c.CREATE_DATE desc", new { START = start, END = end });
        }

        /// <summary>
        /// 合同及其订单（订单号、订单项目名称、客户）
        /// </summary>
        public DataTable GetOneWithOrder(string pID)
        {
            return DbHelper.Query("select c.*, o.ORDER_ID, o.PROJECT_NAME as ORDER_PROJECT_NAME, o.CUSTOMER from CTM_CONTRACT c "
                + "left join MKM_ORDER o on o.CONTRACT_ID=c.P_ID where c.P_ID=@ID", new { ID = pID });
        }

        /// <summary>
        /// 按 P_ID 取合同；没有时为 null
        /// </summary>
        public CTM_CONTRACT GetOne(string pID)
        {
            return DbHelper.First<CTM_CONTRACT>(DbHelper.Query("select * from CTM_CONTRACT where P_ID=@ID", new { ID = pID }));
        }

        /// <summary>
        /// 新增合同并挂到订单
        /// </summary>
        public bool Add(CTM_CONTRACT model, string orderID)
        {
            // P_ID is not generated here, so the caller must set it before Add; the order is
            // linked only after the insert succeeds.
            bool ok = DbHelper.Insert("CTM_CONTRACT", model) > 0;
            if (ok)
            {
                LinkOrder(model.P_ID, orderID);
            }
            return ok;
        }

        /// <summary>
        /// 修改合同，订单改挂
        /// </summary>
        public bool Update(CTM_CONTRACT model, string orderID)
        {
            // If the update touches no row, the order link is left as it was.
            bool ok = DbHelper.Update("CTM_CONTRACT", model, "P_ID") > 0;
            if (ok)
            {
                LinkOrder(model.P_ID, orderID);
            }
            return ok;
        }

        /// <summary>
        /// 删除合同，其订单不再指向它
        /// </summary>
        public bool Delete(CTM_CONTRACT model)
        {
            // The pointer is cleared first so no order keeps the ID of a removed contract.
            DbHelper.Execute("update MKM_ORDER set CONTRACT_ID=null where CONTRACT_ID=@P_ID", new { model.P_ID });
            return DbHelper.Execute("delete from CTM_CONTRACT where P_ID=@P_ID", new { model.P_ID }) > 0;
        }

        private static void LinkOrder(string pID, string orderID)
        {
            // Clearing first means the contract ends up linked to just orderID: moving it from
            // order A to order B leaves A with null. A null orderID is sent as an empty string,
            // not SQL null.
            DbHelper.Execute("update MKM_ORDER set CONTRACT_ID=null where CONTRACT_ID=@P_ID", new { P_ID = pID });
            DbHelper.Execute("update MKM_ORDER set CONTRACT_ID=@P_ID where ORDER_ID=@ORDER_ID", new { P_ID = pID, ORDER_ID = orderID ?? "" });
        }
    }
}
