/*
 * Records issues of materials to recipients in WMS_RECIPIENT and keeps the default-warehouse stock
 * in step with them. SaveRecipient deducts the stock first and writes the record only if the
 * deduction succeeded. DeleteRecipient adds each record's NUM back to stock before deleting the
 * record. The two read methods supply the entry screen with the recipient list and with a
 * material's total stock, highest price and joined description.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.WMS
{
    /// <summary>
    /// 专用件领用（WMS_RECIPIENT）：领用数量从物料默认仓库的库存扣减，删除时退回
    /// </summary>
    public partial class bllOutbound
    {
        /// <summary>
        /// 领用日期在 start..end 的领用记录
        /// </summary>
        public DataTable GetEquipReciptInfo(string start, string end)
        {
            return DbHelper.Query("select r.P_ID, r.MATERIAL_ID, m.MATERIAL_NAME, m.SPEC_DSCR, m.TEXTURE_DSCR, r.NUM, r.RECIPIENT_USER, r.REMARK, r.CREATE_DATE, u.USER_NAME CREATE_USER_NAME "
                + "from WMS_RECIPIENT r left join BOM_MATERIAL m on m.MATERIAL_ID=r.MATERIAL_ID left join WELVALIA_USERINFO u on u.USER_ID=r.CREATE_USER "
                + "where date(r.CREATE_DATE) between @START and @END order by r.CREATE_DATE desc", new { START = start, END = end });
        }

        /// <summary>
        /// 物料的库存（列 0）、单价（列 1）、描述（列 2）
        /// </summary>
        public DataTable GetMaterialInfoByMaterialId(string materialId)
        {
            // STOCK sums all warehouses and is 0 when the material has no stock. PRICE is the
            // largest inventory PRICE and is null when the material has no inventory row. An
            // unknown materialId yields an empty table.
            return DbHelper.Query("select (select ifnull(sum(AMOUNT),0) from WMS_INVENTORY i where i.MATERIAL_ID=m.MATERIAL_ID) STOCK, "
                + "(select max(PRICE) from WMS_INVENTORY i where i.MATERIAL_ID=m.MATERIAL_ID) PRICE, concat_ws(' ', m.MATERIAL_NAME, m.SPEC_DSCR, m.TEXTURE_DSCR) DSCR "
                + "from BOM_MATERIAL m where m.MATERIAL_ID=@ID", new { ID = materialId });
        }

        /// <summary>
        /// 新增领用并扣减库存；库存不足或失败为 -1
        /// </summary>
        public int SaveRecipient(WMS_RECIPIENT m, string userId)
        {
            if (m == null || string.IsNullOrEmpty(m.MATERIAL_ID) || m.NUM <= 0) return -1;
            // Returns -1 without writing anything when the default-warehouse row is missing or
            // holds less than NUM, for example AMOUNT 2 with NUM 5.
            if (DbHelper.Execute("update WMS_INVENTORY i join BOM_MATERIAL m on m.MATERIAL_ID=i.MATERIAL_ID and i.WAREHOUSE_ID=cast(m.Warehouse_id as char) "
                + "set i.AMOUNT=i.AMOUNT-@NUM where i.MATERIAL_ID=@MATERIAL and i.AMOUNT>=@NUM", new { NUM = m.NUM, MATERIAL = m.MATERIAL_ID }) == 0) return -1;
            return DbHelper.Execute("insert into WMS_RECIPIENT (P_ID, MATERIAL_ID, NUM, RECIPIENT_USER, REMARK, CREATE_USER, CREATE_DATE) values (@P_ID, @MATERIAL_ID, @NUM, @RECIPIENT_USER, @REMARK, @USER, now())",
                new { P_ID = Guid.NewGuid().ToString(), m.MATERIAL_ID, m.NUM, m.RECIPIENT_USER, m.REMARK, USER = userId });
        }

        /// <summary>
        /// 删除领用记录，领用数量退回库存；返回删除的条数
        /// </summary>
        public int DeleteRecipient(List<WMS_RECIPIENT> rows)
        {
            int n = 0;
            // A null list is treated as empty, so the method returns 0.
            foreach (WMS_RECIPIENT r in rows ?? new List<WMS_RECIPIENT>())
            {
                // Stock is restored before the delete because this update reads NUM from the very
                // record the delete removes. An unknown P_ID changes nothing in either statement.
                DbHelper.Execute("update WMS_INVENTORY i join BOM_MATERIAL m on m.MATERIAL_ID=i.MATERIAL_ID and i.WAREHOUSE_ID=cast(m.Warehouse_id as char) "
                    + "join WMS_RECIPIENT r on r.MATERIAL_ID=i.MATERIAL_ID set i.AMOUNT=i.AMOUNT+r.NUM where r.P_ID=@ID", new { ID = r.P_ID });
                n += DbHelper.Execute("delete from WMS_RECIPIENT where P_ID=@ID", new { ID = r.P_ID });
            }
            return n;
        }
    }
}
