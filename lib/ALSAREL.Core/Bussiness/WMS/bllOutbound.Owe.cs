/*
 * Lists and settles shortfall lines of outbound orders, which are WMS_OUTBOUND_ORDER rows with
 * STATUS 1 whose OUTBOUND_NUM (null read as 0) is below MATERIAL_NUM. GetNotOutboundMaterial shows
 * each shortfall next to the material's total stock across all warehouses. OweMaterialOutbound
 * issues the whole shortfall of each row in three steps: it deducts stock in the material's
 * default warehouse, writes a WMS_OUTBOUND detail row, and then marks the order row as fully
 * issued.
 */
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.WMS
{
    /// <summary>
    /// 欠料出库：已出库（STATUS 1）而出库数量少于应出数量的出库单行
    /// </summary>
    public partial class bllOutbound
    {
        /// <summary>
        /// 建单日期在 start..end 的欠料及物料库存
        /// </summary>
        public DataTable GetNotOutboundMaterial(string start, string end)
        {
            // OWE_NUM example: MATERIAL_NUM 10 with a null OUTBOUND_NUM gives OUTBOUND_NUM 0 and
            // OWE_NUM 10. INVENTORY_NUM sums every warehouse, not only the default one.
            return DbHelper.Query("select o.P_ID, o.ORDER_ID, o.MATERIAL_ID, o.MATERIAL_NAME, m.SPEC_DSCR, m.TEXTURE_DSCR, o.MATERIAL_NUM, ifnull(o.OUTBOUND_NUM,0) OUTBOUND_NUM, "
                + "o.MATERIAL_NUM-ifnull(o.OUTBOUND_NUM,0) OWE_NUM, (select ifnull(sum(AMOUNT),0) from WMS_INVENTORY i where i.MATERIAL_ID=o.MATERIAL_ID) INVENTORY_NUM, o.CREATE_DATE "
                + "from WMS_OUTBOUND_ORDER o left join BOM_MATERIAL m on m.MATERIAL_ID=o.MATERIAL_ID "
                + "where o.STATUS=1 and ifnull(o.OUTBOUND_NUM,0)<o.MATERIAL_NUM and date(o.CREATE_DATE) between @START and @END order by o.CREATE_DATE, o.ORDER_ID", new { START = start, END = end });
        }

        /// <summary>
        /// 欠料出库：每行出齐所欠数量，从物料默认仓库的库存扣减并写出库明细；库存不足时该行不出库、结果为 false
        /// </summary>
        public bool OweMaterialOutbound(List<WMS_OUTBOUND_ORDER> rows, string userId)
        {
            if (rows == null || rows.Count == 0) return false;
            bool ok = true;
            foreach (WMS_OUTBOUND_ORDER r in rows)
            {
                object param = new { ID = r.P_ID, ORDER = r.ORDER_ID, USER = userId };
                // The deduction runs first and gates the other two steps. It touches only the
                // default-warehouse row, and only when that row holds at least the shortfall. A
                // shortfall of 4 against AMOUNT 3 affects 0 rows, so this row is skipped and the
                // result becomes false, while later rows are still processed.
                if (DbHelper.Execute("update WMS_INVENTORY i join BOM_MATERIAL m on m.MATERIAL_ID=i.MATERIAL_ID and i.WAREHOUSE_ID=cast(m.Warehouse_id as char) "
                    + "join (select o.MATERIAL_ID, o.MATERIAL_NUM-ifnull(o.OUTBOUND_NUM,0) NUM from WMS_OUTBOUND_ORDER o where o.P_ID=@ID and o.ORDER_ID=@ORDER and o.STATUS=1) x on x.MATERIAL_ID=i.MATERIAL_ID "
                    + "set i.AMOUNT=i.AMOUNT-x.NUM where x.NUM>0 and i.AMOUNT>=x.NUM", param) == 0)
                {
                    ok = false;
                    continue;
                }
                // This insert must run before the status update below, because it computes the
                // issued quantity from the order row's current OUTBOUND_NUM.
                DbHelper.Execute("insert into WMS_OUTBOUND (P_ID, ORDER_ID, MATERIAL_ID, MATERIAL_NAME, OUTBOUND_NUM, APPOINT_NUM, OUTBOUND_DATE, OUTBOUND_USER, create_user_id, create_user_name) "
                    + "select uuid(), o.ORDER_ID, o.MATERIAL_ID, o.MATERIAL_NAME, o.MATERIAL_NUM-ifnull(o.OUTBOUND_NUM,0), o.MATERIAL_NUM, now(), @USER, @USER, (select USER_NAME from WELVALIA_USERINFO where USER_ID=@USER) "
                    + "from WMS_OUTBOUND_ORDER o where o.P_ID=@ID and o.ORDER_ID=@ORDER", param);
                DbHelper.Execute("update WMS_OUTBOUND_ORDER set OUTBOUND_NUM=MATERIAL_NUM where P_ID=@ID and ORDER_ID=@ORDER", param);
            }
            return ok;
        }
    }
}
