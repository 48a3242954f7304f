/*
 * Stocktake correction line that pairs the book count with the counted figure for one material in
 * one warehouse.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 库存盘点更正 WMS_INVENTORY_CORRECTION
    /// </summary>
    public class WMS_INVENTORY_CORRECTION
    {
        public string P_ID { get; set; }

        public string PID { get; set; }

        /// <summary>
        /// Warehouse_id is an int key.
        /// </summary>
        public int Warehouse_id { get; set; }

        public string MATERIAL_ID { get; set; }

        /// <summary>
        /// 账面数
        /// </summary>
        public double INVENTORY_NUM { get; set; }

        /// <summary>
        /// 实盘数
        /// </summary>
        public double C_INVENTORY_NUM { get; set; }

        public string REMARK { get; set; }

        /// <summary>
        /// isSubmit is an int flag. The gap between the two counts, for example 10 counted against
        /// 12 on the books, is -2.
        /// </summary>
        public int isSubmit { get; set; }
    }
}
