/*
 * Adds stock views and the stocktaking correction flow to the inventory class. Reports aggregate
 * WMS_INVENTORY per material, rebuild a 30-day trend from storage and outbound rows, and list
 * per-warehouse stock and open orders. SaveInventoryCorrection creates or edits an unsubmitted
 * correction after checking its warehouse against the user's list. updateisSubmit marks a
 * correction submitted and overwrites stock with the counted figure. The isSubmit=0 guard on every
 * write keeps a submitted correction from being edited, deleted or applied twice.
 */
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using ALSAREL.Component.Data;
using ALSAREL.Core.Bussiness.BOM;
using ALSAREL.Core.Model;
using Ext.Net;

namespace ALSAREL.Core.Bussiness.WMS
{
    /// <summary>
    /// 库存统计、分析与盘点更正（WMS_INVENTORY_CORRECTION）
    /// </summary>
    public partial class bllInventory
    {
        /// <summary>
        /// 物料分类树
        /// </summary>
        public void InitMaterialClassificationTree(NodeCollection root)
        {
            new bllMaterialList().InitTree(root);
        }

        /// <summary>
        /// 分类（含下两级）条件，c 为参数名
        /// </summary>
        private const string SortFilter = " and (m.MATERIAL_SORT=@C or m.MATERIAL_SORT in (select SORT_ID from BOM_MATERIAL_SORT where PARENT_ID=@C "
            + "or PARENT_ID in (select SORT_ID from BOM_MATERIAL_SORT where PARENT_ID=@C)))";

        /// <summary>
        /// 物料库存（按分类，空为全部）
        /// </summary>
        public DataTable GetMaterialInventory(string classification)
        {
            // Every material appears, with stock 0 when it has no inventory rows. PURCHASE_NUM is
            // stock minus distributed, so 50 and 20 give 30, and PRICE_NUM counts a null price as
            // 0. AREA_CODE is the name of the material's default warehouse. SHELF_CODE is the
            // smallest position code among that warehouse's positions with enable=0.
            string sql = "select m.MATERIAL_LENGTH, m.MATERIAL_ID, m.MATERIAL_NAME, m.PARENT_MATERIAL_ID, m.MATERIAL_DSCR, m.MATERIAL_SORT, s.SORT_NAME as MATERIAL_SORT_DSCR, "
                + "m.MATERIAL_RESOURCE, m.MATERIAL_RESOURCE_DSCR, m.MATERIAL_TYPE, m.MATERIAL_TYPE_DSCR, m.MATERIAL_STATUS, m.MATERIAL_STATUS_DSCR, m.UNIT, m.UNIT as UNIT_NAME, "
                + "ifnull(i.DISTRIBUTE_NUM,0) as DISTRIBUTE_NUM, ifnull(i.INVENTORY_NUM,0)-ifnull(i.DISTRIBUTE_NUM,0) as PURCHASE_NUM, ifnull(i.INVENTORY_NUM,0) as INVENTORY_NUM, "
                + "ifnull(i.PRICE_NUM,0) as PRICE_NUM, w.WAREHOUSE_NAME as AREA_CODE, p.Position_code as SHELF_CODE, m.TEXTURE_DSCR, m.SPEC_DSCR from BOM_MATERIAL m "
                + "left join (select MATERIAL_ID, sum(AMOUNT) INVENTORY_NUM, sum(DISTRIBUTE_NUM) DISTRIBUTE_NUM, sum(AMOUNT*ifnull(PRICE,0)) PRICE_NUM from WMS_INVENTORY group by MATERIAL_ID) i on i.MATERIAL_ID=m.MATERIAL_ID "
                + "left join BOM_MATERIAL_SORT s on s.SORT_ID=m.MATERIAL_SORT left join WMS_WAREHOUSE w on w.WAREHOUSE_ID=cast(m.Warehouse_id as char) "
                + "left join (select Warehouse_id, min(Position_code) Position_code from WMS_WAREHOUSE_POSITION where enable=0 group by Warehouse_id) p on p.Warehouse_id=m.Warehouse_id where 1=1";
            // SortFilter reaches the chosen sort, its children and their children, three levels in
            // all. The C parameter is passed even when it is not used.
            if (!string.IsNullOrEmpty(classification)) sql += SortFilter;
            return DbHelper.Query(sql + " order by m.MATERIAL_ID", new { C = classification });
        }

        /// <summary>
        /// 近 30 天每日库存（按出入库明细倒推）：DATE、NUM
        /// </summary>
        public DataTable GetInventoryTrend(string materialId)
        {
            double num = Convert.ToDouble(DbHelper.Scalar("select ifnull(sum(AMOUNT),0) from WMS_INVENTORY where MATERIAL_ID=@ID", new { ID = materialId }));
            // Inbound quantities are positive and outbound quantities negative, so summing a day's
            // rows gives its net change.
            DataTable moves = DbHelper.Query("select date(STORAGE_DATE) D, STORAGE_NUM N from WMS_STORAGE where MATERIAL_ID=@ID and STORAGE_DATE>=curdate()-interval 30 day "
                + "union all select date(OUTBOUND_DATE), -OUTBOUND_NUM from WMS_OUTBOUND where MATERIAL_ID=@ID and OUTBOUND_DATE>=curdate()-interval 30 day", new { ID = materialId });
            DataTable dt = new DataTable();
            dt.Columns.Add("DATE");
            dt.Columns.Add("NUM", typeof(double));
            // Walks backwards from today, starting from the current total stock. Each row holds
            // the stock at the end of its day, and then that day's net change is undone to get the
            // previous day. Example: stock 100 with today's +10 in and −4 out gives 100 for today
            // and 94 for yesterday.
            for (int i = 0; i < 30; i++)
            {
                DateTime day = DateTime.Today.AddDays(-i);
                // Inserting at position 0 leaves the finished table ordered oldest day first,
                // ending with today.
                dt.Rows.InsertAt(dt.NewRow(), 0);
                dt.Rows[0]["DATE"] = day.ToString("MM-dd");
                dt.Rows[0]["NUM"] = num;
                num -= moves.Rows.Cast<DataRow>().Where(r => Convert.ToDateTime(r["D"]) == day).Sum(r => Convert.ToDouble(r["N"]));
            }
            return dt;
        }

        /// <summary>
        /// 物料各仓库的库存
        /// </summary>
        public DataTable GetInventoryDetail(string materialId)
        {
            return DbHelper.Query("select i.MATERIAL_ID, i.MATERIAL_NAME, i.SPEC_DSCR, i.TEXTURE_DSCR, w.WAREHOUSE_NAME, i.AMOUNT as INVENTORY_NUM, i.DISTRIBUTE_NUM "
                + "from WMS_INVENTORY i left join WMS_WAREHOUSE w on w.WAREHOUSE_ID=i.WAREHOUSE_ID where i.MATERIAL_ID=@ID order by w.WAREHOUSE_NAME", new { ID = materialId });
        }

        /// <summary>
        /// 物料未完成的入库、出库订单
        /// </summary>
        public DataTable GetUnfinishedOrder(string materialId)
        {
            // Open storage orders report STORAGE_NUM, or ORDER_NUM when that is null; outbound
            // orders report MATERIAL_NUM.
            return DbHelper.Query("select ORDER_ID, '入库' as ORDER_TYPE, MATERIAL_NAME, ifnull(STORAGE_NUM, ORDER_NUM) as NUM, CREATE_DATE from WMS_STORAGE_ORDER where MATERIAL_ID=@ID and STATUS=0 "
                + "union all select ORDER_ID, '出库', MATERIAL_NAME, MATERIAL_NUM, CREATE_DATE from WMS_OUTBOUND_ORDER where MATERIAL_ID=@ID and STATUS=0", new { ID = materialId });
        }

        /// <summary>
        /// 用户所管仓库的盘点更正
        /// </summary>
        public DataTable GetInventoryCorrection(string userId)
        {
            // Only corrections in warehouses where the user is listed in WMS_KGY are returned.
            // Warehouse_id is cast to text to match WAREHOUSE_ID.
            return DbHelper.Query("select c.P_ID, c.PID, c.Warehouse_id, w.WAREHOUSE_NAME as Warehouse_name, c.MATERIAL_ID, m.MATERIAL_NAME, c.INVENTORY_NUM, c.C_INVENTORY_NUM, c.REMARK, c.isSubmit, c.CREATE_DATE "
                + "from WMS_INVENTORY_CORRECTION c left join BOM_MATERIAL m on m.MATERIAL_ID=c.MATERIAL_ID left join WMS_WAREHOUSE w on w.WAREHOUSE_ID=cast(c.Warehouse_id as char) "
                + "where c.Warehouse_id in (select Warehouse_id from WMS_KGY where user_id=@ID) order by c.CREATE_DATE desc", new { ID = userId });
        }

        /// <summary>
        /// 用户为库管员的仓库（Warehouse_id）
        /// </summary>
        public DataTable Getkgy(string userId)
        {
            return DbHelper.Query("select distinct Warehouse_id from WMS_KGY where user_id=@ID", new { ID = userId });
        }

        /// <summary>
        /// 新增（pid 为空）或修改盘点更正；仓库须在 warehouseIds（形如 ('1','2')）之中，账面数取当前库存。失败返回 -1
        /// </summary>
        public int SaveInventoryCorrection(WMS_INVENTORY_CORRECTION m, string userId, string pid, string warehouseIds)
        {
            // warehouseIds is scanned for single-quoted values, and the correction's warehouse
            // must equal one of them. Example: "('1','2')" accepts warehouse 2 and rejects
            // warehouse 3 with -1. A null list rejects every warehouse.
            if (m == null || !Regex.Matches(warehouseIds ?? "", "'([^']*)'").Cast<Match>().Any(x => x.Groups[1].Value == m.Warehouse_id.ToString())) return -1;
            // The book quantity is always recalculated from the current stock in that warehouse, 0
            // when there is none, and it replaces whatever INVENTORY_NUM the caller sent.
            m.INVENTORY_NUM = Convert.ToDouble(DbHelper.Scalar("select ifnull(sum(AMOUNT),0) from WMS_INVENTORY where MATERIAL_ID=@MATERIAL and WAREHOUSE_ID=@WH",
                new { MATERIAL = m.MATERIAL_ID, WH = m.Warehouse_id.ToString() }));
            // Editing touches only an unsubmitted row, so an unknown or already submitted P_ID
            // gives -1.
            if (!string.IsNullOrEmpty(pid))
                return DbHelper.Execute("update WMS_INVENTORY_CORRECTION set Warehouse_id=@Warehouse_id, MATERIAL_ID=@MATERIAL_ID, INVENTORY_NUM=@INVENTORY_NUM, C_INVENTORY_NUM=@C_INVENTORY_NUM, "
                    + "REMARK=@REMARK where P_ID=@P_ID and isSubmit=0", new { m.Warehouse_id, m.MATERIAL_ID, m.INVENTORY_NUM, m.C_INVENTORY_NUM, m.REMARK, P_ID = pid }) > 0 ? 1 : -1;
            // A new correction uses its own GUID as both P_ID and PID, so GetCorrectionDetail
            // called with that id finds it.
            string id = Guid.NewGuid().ToString();
            return DbHelper.Execute("insert into WMS_INVENTORY_CORRECTION (P_ID, PID, Warehouse_id, MATERIAL_ID, INVENTORY_NUM, C_INVENTORY_NUM, REMARK, isSubmit, CREATE_USER, CREATE_DATE) "
                + "values (@P_ID, @P_ID, @Warehouse_id, @MATERIAL_ID, @INVENTORY_NUM, @C_INVENTORY_NUM, @REMARK, 0, @USER, now())",
                new { P_ID = id, m.Warehouse_id, m.MATERIAL_ID, m.INVENTORY_NUM, m.C_INVENTORY_NUM, m.REMARK, USER = userId });
        }

        /// <summary>
        /// 提交盘点更正：库存改为实盘数（没有库存行时新建），返回影响行数
        /// </summary>
        public int updateisSubmit(string P_ID)
        {
            // All the statements share one connection and transaction. Commit runs only after
            // every step has returned without an exception.
            using (var conn = DbHelper.Open())
            using (var tx = conn.BeginTransaction())
            {
                var cmd = conn.CreateCommand();
                cmd.Transaction = tx;
                cmd.Parameters.AddWithValue("@ID", P_ID);
                // Flipping isSubmit first acts as the guard. A second submission updates 0 rows,
                // skips the stock change and returns 0.
                cmd.CommandText = "update WMS_INVENTORY_CORRECTION set isSubmit=1 where P_ID=@ID and isSubmit=0";
                int n = cmd.ExecuteNonQuery();
                if (n > 0)
                {
                    // Every inventory row of that material in that warehouse gets its AMOUNT set
                    // to the counted C_INVENTORY_NUM; the count replaces the stock rather than
                    // being added to it.
                    cmd.CommandText = "update WMS_INVENTORY i join WMS_INVENTORY_CORRECTION c on c.MATERIAL_ID=i.MATERIAL_ID and i.WAREHOUSE_ID=cast(c.Warehouse_id as char) "
                        + "set i.AMOUNT=c.C_INVENTORY_NUM where c.P_ID=@ID";
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        // When no stock row matched, one is created with a new uuid, material
                        // details copied from BOM_MATERIAL, and the counted amount.
                        cmd.CommandText = "insert into WMS_INVENTORY (P_ID, MATERIAL_ID, MATERIAL_CODE, MATERIAL_NAME, SPEC_DSCR, TEXTURE_DSCR, WAREHOUSE_ID, AMOUNT) "
                            + "select uuid(), c.MATERIAL_ID, m.MATERIAL_CODE, m.MATERIAL_NAME, m.SPEC_DSCR, m.TEXTURE_DSCR, c.Warehouse_id, c.C_INVENTORY_NUM "
                            + "from WMS_INVENTORY_CORRECTION c left join BOM_MATERIAL m on m.MATERIAL_ID=c.MATERIAL_ID where c.P_ID=@ID";
                        cmd.ExecuteNonQuery();
                    }
                }
                tx.Commit();
                return n;
            }
        }

        /// <summary>
        /// 删除未提交的盘点更正
        /// </summary>
        public bool delete(string P_ID)
        {
            // Submitted corrections are never deleted here; the result is false for them and for
            // an unknown id.
            return DbHelper.Execute("delete from WMS_INVENTORY_CORRECTION where P_ID=@ID and isSubmit=0", new { ID = P_ID }) > 0;
        }

        /// <summary>
        /// 仓库的盘点表：库存物料及该次盘点的调整值
        /// </summary>
        public DataTable GetCorrectionDetail(string pid, string classification, string materialSort, int warehouseId)
        {
            // Rows come from stock in the chosen warehouse. The correction is left-joined for this
            // PID, so C_INVENTORY_NUM and REMARK are null for items not yet counted. The warehouse
            // id is passed as an int for the correction and as text for the inventory.
            string sql = "select s.SORT_NAME, i.MATERIAL_ID, i.MATERIAL_NAME, m.MATERIAL_CODE as drawno, i.SPEC_DSCR, i.TEXTURE_DSCR, m.REMARK as Notemark, w.WAREHOUSE_NAME as Warehouse_name, "
                + "i.AMOUNT as INVENTORY_NUM, c.C_INVENTORY_NUM, c.REMARK from WMS_INVENTORY i left join BOM_MATERIAL m on m.MATERIAL_ID=i.MATERIAL_ID "
                + "left join BOM_MATERIAL_SORT s on s.SORT_ID=m.MATERIAL_SORT left join WMS_WAREHOUSE w on w.WAREHOUSE_ID=i.WAREHOUSE_ID "
                + "left join WMS_INVENTORY_CORRECTION c on c.PID=@PID and c.MATERIAL_ID=i.MATERIAL_ID and c.Warehouse_id=@WH where i.WAREHOUSE_ID=@WHS";
            if (!string.IsNullOrEmpty(classification)) sql += SortFilter;
            // classification (three levels) and materialSort (exact match) can both be given, and
            // then a row must match both.
            if (!string.IsNullOrEmpty(materialSort)) sql += " and m.MATERIAL_SORT=@SORT";
            return DbHelper.Query(sql + " order by i.MATERIAL_ID", new { PID = pid, WH = warehouseId, WHS = warehouseId.ToString(), C = classification, SORT = materialSort });
        }
    }
}
