/*
 * Reads and writes warehouses in WMS_WAREHOUSE and the storekeeper rows in WMS_KGY that point at
 * them. WAREHOUSE_ID is cast to a signed integer when it is read or sorted, and integer parameters
 * are cast to char when matched against it, so both sides compare alike. A new warehouse takes its
 * id from GetMaxId before Add and always starts with ENABLE 0, the state GetWarehouse lists.
 * Delete(int, int) only flips that flag, so the row is kept. Storekeepers are saved as an upsert
 * on kgy_id, and getWarehouse finds an existing row for a user in a warehouse code so a caller can
 * refuse a duplicate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.WMS
{
    /// <summary>
    /// 仓库（WMS_WAREHOUSE）及其库管员（WMS_KGY）
    /// </summary>
    public partial class bllWms_Warehouse
    {
        /// <summary>
        /// Shared by GetModelList and GetWarehouse; the aliases give the mixed-case names used for
        /// the mapped fields.
        /// </summary>
        private const string Columns = "cast(WAREHOUSE_ID as signed) as Warehouse_id, Warehouse_code, WAREHOUSE_NAME as Warehouse_name, Warehouse_remark, "
            + "ENABLE as enable, create_user, create_date, update_user, update_date";

        /// <summary>
        /// 满足条件的仓库；where 为调用方给定的条件（如 " enable=0 "）
        /// </summary>
        public List<WMS_Warehouse> GetModelList(string where)
        {
            // Sorting on the numeric cast puts id 10 after 9, not after 1 as a text sort would; a
            // null or empty where adds no where clause.
            return DbHelper.ToList<WMS_Warehouse>(DbHelper.Query("select " + Columns + " from WMS_WAREHOUSE"
                + (string.IsNullOrEmpty(where) ? "" : " where " + where) + " order by cast(WAREHOUSE_ID as signed)"));
        }

        /// <summary>
        /// 新仓库的编号（最大编号 + 1）
        /// </summary>
        public int GetMaxId()
        {
            // On an empty table ifnull gives 0, so the first id is 1; with a largest id of 7 the
            // result is 8.
            return Convert.ToInt32(DbHelper.Scalar("select ifnull(max(cast(WAREHOUSE_ID as signed)),0)+1 from WMS_WAREHOUSE"));
        }

        public bool Add(WMS_Warehouse m)
        {
            // ENABLE is written as a literal 0, whatever m holds, so every new warehouse starts
            // enabled.
            return DbHelper.Execute("insert into WMS_WAREHOUSE (WAREHOUSE_ID, Warehouse_code, WAREHOUSE_NAME, Warehouse_remark, ENABLE, create_user, create_date, update_user, update_date) "
                + "values (@Warehouse_id, @Warehouse_code, @Warehouse_name, @Warehouse_remark, 0, @create_user, @create_date, @update_user, @update_date)", m) > 0;
        }

        public bool Update(WMS_Warehouse m)
        {
            // ENABLE and the create fields are left as they are; the result is false when no row
            // has the id.
            return DbHelper.Execute("update WMS_WAREHOUSE set Warehouse_code=@Warehouse_code, WAREHOUSE_NAME=@Warehouse_name, Warehouse_remark=@Warehouse_remark, "
                + "update_user=@update_user, update_date=@update_date where WAREHOUSE_ID=cast(@Warehouse_id as char)", m) > 0;
        }

        /// <summary>
        /// 启用（0）或停用（1）仓库
        /// </summary>
        public bool Delete(int warehouseId, int enable)
        {
            // Only ENABLE changes, so passing 0 brings a stopped warehouse back into
            // GetWarehouse's list.
            return DbHelper.Execute("update WMS_WAREHOUSE set ENABLE=@ENABLE where WAREHOUSE_ID=cast(@ID as char)", new { ENABLE = enable, ID = warehouseId }) > 0;
        }

        /// <summary>
        /// 启用的仓库（库管员页面的仓库列表）
        /// </summary>
        public DataTable GetWarehouse()
        {
            return DbHelper.Query("select " + Columns + " from WMS_WAREHOUSE where ENABLE=0 order by cast(WAREHOUSE_ID as signed)");
        }

        /// <summary>
        /// 仓库的库管员
        /// </summary>
        public DataTable GetWarehouseId(string warehouseId)
        {
            // The left join keeps storekeeper rows whose warehouse row is missing, with code and
            // name null; the oldest rows come first.
            return DbHelper.Query("select k.kgy_id, k.Warehouse_id, w.Warehouse_code, w.WAREHOUSE_NAME as Warehouse_name, k.user_id, k.user_name, k.note, k.create_time "
                + "from WMS_KGY k left join WMS_WAREHOUSE w on w.WAREHOUSE_ID=cast(k.Warehouse_id as char) where k.Warehouse_id=@ID order by k.create_time", new { ID = Utility.ToInt(warehouseId) });
        }

        /// <summary>
        /// 仓库（按仓库代码）中该用户的库管员记录，用于查重
        /// </summary>
        public DataTable getWarehouse(string warehouseCode, string userId)
        {
            // The inner join means a code with no warehouse row never matches, so an empty result
            // means no duplicate.
            return DbHelper.Query("select k.kgy_id from WMS_KGY k join WMS_WAREHOUSE w on w.WAREHOUSE_ID=cast(k.Warehouse_id as char) "
                + "where w.Warehouse_code=@CODE and k.user_id=@USER", new { CODE = warehouseCode, USER = userId });
        }

        /// <summary>
        /// 保存库管员（按 kgy_id 新增或修改）
        /// </summary>
        public void Savekgy(WMS_kgy m)
        {
            // When kgy_id (or another unique key) already exists, only user_id, user_name and note
            // are overwritten; Warehouse_id, create_userid and create_time keep their first
            // values.
            DbHelper.Execute("insert into WMS_KGY (kgy_id, Warehouse_id, user_id, user_name, note, create_userid, create_time) "
                + "values (@kgy_id, @Warehouse_id, @user_id, @user_name, @note, @create_userid, @create_time) "
                + "on duplicate key update user_id=@user_id, user_name=@user_name, note=@note", m);
        }

        /// <summary>
        /// 删除库管员
        /// </summary>
        public void Delete(string kgy_id)
        {
            DbHelper.Execute("delete from WMS_KGY where kgy_id=@ID", new { ID = kgy_id });
        }
    }
}
