/*
 * Moves pending purchase receipts (WMS_STORAGE_ORDER rows with ORDER_TYPE 1 and STATUS 0) into
 * WMS_STORAGE details that share the order's P_ID, and posts them to WMS_INVENTORY. Receiving and
 * posting stock are separate calls: SavePurchaseStorageInfo only flips the status and writes
 * details, and UpdatePriceAndInventory must follow to post the stock. Cancelling likewise runs
 * CancelPurchaseStorageInfo to reset the status, then CancelUpdatePriceAndInventory to reverse the
 * stock and delete the details. The private helpers take a type argument, which lets the
 * production partial share them.
 */
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.WMS
{
    /// <summary>
    /// 采购订单入库：待入库单（WMS_STORAGE_ORDER，ORDER_TYPE 1，STATUS 0 待入库 1 已入库）入库为同 P_ID 的入库明细
    /// </summary>
    public partial class bllStorage
    {
        /// <summary>
        /// 待入库的采购订单行
        /// </summary>
        public DataTable GetNeedStorageList()
        {
            return NeedStorageList(1);
        }

        /// <summary>
        /// 某类（1 采购 2 生产）待入库单
        /// </summary>
        private static DataTable NeedStorageList(int type)
        {
            // Rows are ordered by SEQ_NO, which UpdateWmsStorageOrder lets users set, and then by
            // creation date.
            return DbHelper.Query("select o.P_ID, o.ORDER_ID, o.ITEM_ID, o.MATERIAL_ID, o.MATERIAL_NAME, m.SPEC_DSCR, m.TEXTURE_DSCR, o.ORDER_NUM, o.STORAGE_NUM, o.REMARK, o.SEQ_NO, o.CREATE_DATE "
                + "from WMS_STORAGE_ORDER o left join BOM_MATERIAL m on m.MATERIAL_ID=o.MATERIAL_ID where o.ORDER_TYPE=@TYPE and o.STATUS=0 order by o.SEQ_NO, o.CREATE_DATE", new { TYPE = type });
        }

        /// <summary>
        /// 入库日期在 start..end 的采购入库明细
        /// </summary>
        public DataTable GetCompletePurchaseStorageList(string start, string end)
        {
            return CompleteStorageList(1, start, end);
        }

        /// <summary>
        /// 某类（1 采购 2 生产）入库日期在 start..end 的入库明细
        /// </summary>
        private static DataTable CompleteStorageList(int type, string start, string end)
        {
            // The inner join on the order row keeps only details of the requested type. Wrapping
            // STORAGE_DATE in date() makes the end date inclusive for the whole day.
            return DbHelper.Query("select s.P_ID, s.ORDER_ID, s.MATERIAL_ID, s.MATERIAL_NAME, m.SPEC_DSCR, m.TEXTURE_DSCR, s.STORAGE_NUM, s.STORAGE_DATE, s.create_user_name "
                + "from WMS_STORAGE s join WMS_STORAGE_ORDER o on o.P_ID=s.P_ID and o.ORDER_TYPE=@TYPE left join BOM_MATERIAL m on m.MATERIAL_ID=s.MATERIAL_ID "
                + "where date(s.STORAGE_DATE) between @START and @END order by s.STORAGE_DATE desc", new { TYPE = type, START = start, END = end });
        }

        /// <summary>
        /// 入库：每行写入库明细，订单行改为已入库
        /// </summary>
        public bool SavePurchaseStorageInfo(List<WMS_STORAGE_ORDER> rows, string userId)
        {
            if (rows == null || rows.Count == 0) return false;
            // Returns false at the first row that is already received, and rows before it stay
            // received. No stock is posted by this method.
            foreach (WMS_STORAGE_ORDER r in rows)
                if (!Receive(r.P_ID, r.STORAGE_NUM, userId)) return false;
            return true;
        }

        /// <summary>
        /// 待入库单 pId 以数量 num 入库：单改为已入库，写入库明细；单已入库时返回 false
        /// </summary>
        private static bool Receive(string pId, double num, string userId)
        {
            // The STATUS=0 condition makes each receipt one-shot. A second call for the same P_ID
            // affects 0 rows and returns false before a duplicate detail can be written.
            if (DbHelper.Execute("update WMS_STORAGE_ORDER set STATUS=1, STORAGE_NUM=@NUM where P_ID=@ID and STATUS=0", new { ID = pId, NUM = num }) == 0) return false;
            // The detail copies STORAGE_NUM from the order row that was just updated, so the
            // detail holds num.
            DbHelper.Execute("insert into WMS_STORAGE (P_ID, ORDER_ID, MATERIAL_ID, MATERIAL_NAME, APPOINT_NUM, STORAGE_NUM, STORAGE_DATE, STORAGE_USER, create_user_id, create_user_name) "
                + "select P_ID, ORDER_ID, MATERIAL_ID, MATERIAL_NAME, ORDER_NUM, STORAGE_NUM, now(), @USER, @USER, (select USER_NAME from WELVALIA_USERINFO where USER_ID=@USER) from WMS_STORAGE_ORDER where P_ID=@ID",
                new { ID = pId, USER = userId });
            return true;
        }

        /// <summary>
        /// 入库数量计入物料默认仓库的库存，单价取采购订单行单价
        /// </summary>
        public void UpdatePriceAndInventory(List<WMS_STORAGE_ORDER> rows)
        {
            foreach (WMS_STORAGE_ORDER r in rows) MoveStock(r.P_ID, 1);
        }

        /// <summary>
        /// 撤销入库：删除入库明细，订单行回到待入库
        /// </summary>
        public bool CancelPurchaseStorageInfo(List<WMS_STORAGE> rows)
        {
            if (rows == null || rows.Count == 0) return false;
            // Only received rows (STATUS 1) can be reset. The first pending row ends the loop with
            // false.
            foreach (WMS_STORAGE r in rows)
                if (DbHelper.Execute("update WMS_STORAGE_ORDER set STATUS=0 where P_ID=@ID and STATUS=1", new { ID = r.P_ID }) == 0) return false;
            return true;
        }

        /// <summary>
        /// 撤销入库的库存扣回，并删除入库明细
        /// </summary>
        public void CancelUpdatePriceAndInventory(List<WMS_STORAGE> rows)
        {
            foreach (WMS_STORAGE r in rows)
            {
                // Stock must be reversed before the delete, because MoveStock reads the quantity
                // from the detail row.
                MoveStock(r.P_ID, -1);
                DbHelper.Execute("delete from WMS_STORAGE where P_ID=@ID", new { ID = r.P_ID });
            }
        }

        /// <summary>
        /// 保存待入库单的入库数量、顺序、备注
        /// </summary>
        public void UpdateWmsStorageOrder(WMS_STORAGE_ORDER row)
        {
            // The STATUS=0 condition means a received order cannot be edited.
            DbHelper.Execute("update WMS_STORAGE_ORDER set STORAGE_NUM=@STORAGE_NUM, SEQ_NO=@SEQ_NO, REMARK=@REMARK where P_ID=@P_ID and STATUS=0", new { row.STORAGE_NUM, row.SEQ_NO, row.REMARK, row.P_ID });
        }

        /// <summary>
        /// 入库明细 pId 的数量乘 sign 计入物料默认仓库的库存（没有库存行时新建）
        /// </summary>
        private static void MoveStock(string pId, int sign)
        {
            object param = new { ID = pId, SIGN = sign };
            // Joins the detail to its material to find the default warehouse. It also joins,
            // through the order row's ITEM_ID, to PMS_ORDER_DETAIL to get a price; orders with no
            // matching item get a null price.
            string from = " from WMS_STORAGE s join BOM_MATERIAL m on m.MATERIAL_ID=s.MATERIAL_ID left join WMS_STORAGE_ORDER o on o.P_ID=s.P_ID left join PMS_ORDER_DETAIL d on d.ITEM_ID=o.ITEM_ID where s.P_ID=@ID";
            // Example: STORAGE_NUM 5 with sign -1 lowers AMOUNT by 5, and a null price keeps the
            // stored PRICE. When no default-warehouse row matches, a new row is inserted only for
            // sign 1, so a reversal never creates a stock row.
            if (DbHelper.Execute("update WMS_INVENTORY i join (select s.MATERIAL_ID, m.Warehouse_id, s.STORAGE_NUM, d.MATERIAL_PRICE" + from + ") x on x.MATERIAL_ID=i.MATERIAL_ID and i.WAREHOUSE_ID=cast(x.Warehouse_id as char) "
                + "set i.AMOUNT=i.AMOUNT+@SIGN*x.STORAGE_NUM, i.PRICE=ifnull(x.MATERIAL_PRICE, i.PRICE)", param) == 0 && sign > 0)
                DbHelper.Execute("insert into WMS_INVENTORY (P_ID, MATERIAL_ID, MATERIAL_CODE, MATERIAL_NAME, SPEC_DSCR, TEXTURE_DSCR, WAREHOUSE_ID, AMOUNT, PRICE) "
                    + "select uuid(), s.MATERIAL_ID, m.MATERIAL_CODE, m.MATERIAL_NAME, m.SPEC_DSCR, m.TEXTURE_DSCR, m.Warehouse_id, s.STORAGE_NUM, d.MATERIAL_PRICE" + from, param);
        }
    }
}
