/*
 * Row of the after-sales cost-item list, where PARENT_ITEM_ID names another item and SEQ_NO gives
 * display order.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 售后费用项目 PTM_COST_ITEM
    /// </summary>
    public class PTM_COST_ITEM
    {
        /// <summary>
        /// PTM_TASK_COST.ITEM_ID stores this P_ID, not ITEM_ID.
        /// </summary>
        public string P_ID { get; set; }
        public string PARENT_ITEM_ID { get; set; }
        public string ITEM_ID { get; set; }
        public string ITEM_NAME { get; set; }
        public int SEQ_NO { get; set; }
    }
}
