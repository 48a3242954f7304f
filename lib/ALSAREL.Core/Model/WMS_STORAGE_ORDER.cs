/*
 * Holds one line of an order waiting to be received. It carries the order and item keys, the
 * material, ORDER_NUM beside STORAGE_NUM (both doubles, so fractional amounts fit), a remark and
 * an integer SEQ_NO.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 待入库单 WMS_STORAGE_ORDER
    /// </summary>
    public class WMS_STORAGE_ORDER
    {
        public string P_ID { get; set; }

        public string ORDER_ID { get; set; }

        public string ITEM_ID { get; set; }

        public string MATERIAL_ID { get; set; }

        public string MATERIAL_NAME { get; set; }

        public double ORDER_NUM { get; set; }

        /// <summary>
        /// 入库数量
        /// </summary>
        public double STORAGE_NUM { get; set; }

        public string REMARK { get; set; }

        public int SEQ_NO { get; set; }
    }
}
