/*
 * Data access for storage positions in WMS_WAREHOUSE_POSITION, keyed by Position_id. Callers take
 * a new id from GetMaxId and can check a Position_code with Exists before calling Add. Rows are
 * never removed: Delete only sets the enable flag. GetModelList filters the positions by a
 * condition that the caller builds.
 */
using System.Collections.Generic;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.WMS
{
    /// <summary>
    /// 储位（WMS_WAREHOUSE_POSITION）
    /// </summary>
    public partial class bllWms_Position
    {
        /// <summary>
        /// 仓库中是否有储位
        /// </summary>
        public bool Exists(int warehouseId)
        {
            // Returns true as soon as any position belongs to the warehouse, whether that position
            // is enabled or not.
            return System.Convert.ToInt32(DbHelper.Scalar("select count(*) from WMS_WAREHOUSE_POSITION where Warehouse_id=@ID", new { ID = warehouseId })) > 0;
        }

        /// <summary>
        /// 储位代码是否已存在
        /// </summary>
        public bool Exists(string positionCode)
        {
            return System.Convert.ToInt32(DbHelper.Scalar("select count(*) from WMS_WAREHOUSE_POSITION where Position_code=@CODE", new { CODE = positionCode })) > 0;
        }

        public int GetMaxId()
        {
            // Returns the next id, not the current maximum: 1 for an empty table, or 8 when the
            // highest id is 7.
            return System.Convert.ToInt32(DbHelper.Scalar("select ifnull(max(Position_id),0)+1 from WMS_WAREHOUSE_POSITION"));
        }

        public bool Add(WMS_Warehouse_Position m)
        {
            return DbHelper.Insert("WMS_WAREHOUSE_POSITION", m) > 0;
        }

        public bool Update(WMS_Warehouse_Position m)
        {
            // Warehouse_id, enable and the creation fields are not updated. The result is false
            // when no row has that Position_id.
            return DbHelper.Execute("update WMS_WAREHOUSE_POSITION set Position_code=@Position_code, Position_desr=@Position_desr, Position_type=@Position_type, "
                + "Position_capacity=@Position_capacity, Position_capacity_unit_id=@Position_capacity_unit_id, Position_remark=@Position_remark, "
                + "update_user=@update_user, update_date=@update_date where Position_id=@Position_id", m) > 0;
        }

        public WMS_Warehouse_Position GetModel(int positionId)
        {
            return DbHelper.First<WMS_Warehouse_Position>(DbHelper.Query("select * from WMS_WAREHOUSE_POSITION where Position_id=@ID", new { ID = positionId }));
        }

        /// <summary>
        /// 启用（0）或停用（1）储位
        /// </summary>
        public bool Delete(int positionId, int enable)
        {
            return DbHelper.Execute("update WMS_WAREHOUSE_POSITION set enable=@ENABLE where Position_id=@ID", new { ENABLE = enable, ID = positionId }) > 0;
        }

        /// <summary>
        /// 满足条件的储位；where 为调用方给定的条件（如 " enable=0 and Warehouse_id='5' "）
        /// </summary>
        public List<WMS_Warehouse_Position> GetModelList(string where)
        {
            // The where string is appended verbatim after the where keyword, so it must be valid
            // SQL over this table. A null or empty value returns every position, ordered by code.
            return DbHelper.ToList<WMS_Warehouse_Position>(DbHelper.Query("select * from WMS_WAREHOUSE_POSITION"
                + (string.IsNullOrEmpty(where) ? "" : " where " + where) + " order by Position_code"));
        }
    }
}
