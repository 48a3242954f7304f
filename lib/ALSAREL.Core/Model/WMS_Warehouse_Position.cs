/*
 * Holds one storage position inside the warehouse named by Warehouse_id. It stores a code,
 * description, type, capacity with its unit, a remark, the same 0/1 enable flag as warehouses, and
 * creation and update fields.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 储位（WMS_WAREHOUSE_POSITION）
    /// </summary>
    public class WMS_Warehouse_Position
    {
        public int Position_id { get; set; }

        public int Warehouse_id { get; set; }

        public string Position_code { get; set; }

        public string Position_desr { get; set; }

        public string Position_type { get; set; }

        /// <summary>
        /// Capacity is kept as a string, so any arithmetic on it needs a parse first.
        /// </summary>
        public string Position_capacity { get; set; }

        public string Position_capacity_unit_id { get; set; }

        public string Position_remark { get; set; }

        /// <summary>0 启用 1 停用</summary>
        public int enable { get; set; }

        public string create_user { get; set; }

        public DateTime create_date { get; set; }

        public string update_user { get; set; }

        public DateTime update_date { get; set; }
    }
}
