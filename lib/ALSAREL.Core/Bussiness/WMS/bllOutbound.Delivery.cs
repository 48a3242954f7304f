/*
 * Turns shipment instruction lines (MKM_DELIVERY_LIST) into outbound orders. One query lists the
 * lines not yet converted, another builds a delivery sheet for the chosen lines, and a save
 * inserts the orders. A line counts as converted once an outbound order with its P_ID exists.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.WMS
{
    public partial class bllOutbound
    {
        /// <summary>
        /// 生成出库单（WMS_OUTBOUND_ORDER），建单人为 userID
        /// </summary>
        public bool SaveDeliveryInfo(List<WMS_OUTBOUND_ORDER> orders, string userID)
        {
            foreach (WMS_OUTBOUND_ORDER order in orders)
            {
                // Each of the caller's objects is stamped with the user before it is inserted. The
                // method returns true whatever Insert returns, including for an empty list.
                order.CREATE_USER = userID;
                DbHelper.Insert("WMS_OUTBOUND_ORDER", order);
            }
            return true;
        }

        /// <summary>
        /// 待发货：还没有出库单的出货指示明细（MKM_DELIVERY_LIST），按售后/发货出库单（ORDER_TYPE 1）的列给出
        /// </summary>
        public DataTable GetNeedDeliveryList()
        {
            return DbHelper.Query("select l.P_ID, l.MKM_ORDER_ID ORDER_ID, l.DELIVERY_NO RESOURCE_ID, 1 ORDER_TYPE, l.BATCH_CODE, l.MATERIAL_ID, l.MATERIAL_NAME, l.SPEC_DSCR, l.DELIVERY_NUM MATERIAL_NUM, "
                + "l.DELIVERY_NUM OUTBOUND_NUM, l.INTRUCT_DATE CREATE_DATE from MKM_DELIVERY_LIST l where not exists (select 1 from WMS_OUTBOUND_ORDER o where o.P_ID=l.P_ID) order by l.DELIVERY_NO, l.MATERIAL_ID");
        }

        /// <summary>
        /// 发货单：所选待发货行的出货指示明细，制单人为 userID
        /// </summary>
        public DataTable GetNeedDeliveryLists(List<WMS_OUTBOUND_ORDER> orders, string userID)
        {
            // The P_IDs are joined with commas and matched with find_in_set, so an empty list
            // returns no rows. The user join has no row condition, so 制单人 is the same on every
            // row.
            return DbHelper.Query("select l.DELIVERY_NO 出货单号, l.MKM_ORDER_ID 订单号, l.BATCH_CODE 批次号, l.MATERIAL_ID 物料编码, l.MATERIAL_NAME 物料名称, l.SPEC_DSCR 规格, l.DELIVERY_NUM 发货数量, "
                + "u.USER_NAME 制单人 from MKM_DELIVERY_LIST l left join WELVALIA_USERINFO u on u.USER_ID=@userID where find_in_set(l.P_ID, @ids) order by l.DELIVERY_NO, l.MATERIAL_ID",
                new { userID, ids = string.Join(",", orders.Select(o => o.P_ID)) });
        }
    }
}
