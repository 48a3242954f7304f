/*
 * One cost entry of an after-sales task, linked to PTM_TASK by TASK_ID and to PTM_COST_ITEM by
 * that item's P_ID.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 售后任务费用 PTM_TASK_COST（ITEM_ID 为费用项目 P_ID）
    /// </summary>
    public class PTM_TASK_COST
    {
        public string COST_ID { get; set; }
        public string TASK_ID { get; set; }
        public string ITEM_ID { get; set; }
        /// <summary>
        /// COST_NUM is an int. START_DATE and END_DATE are non-nullable, so unset dates default to
        /// DateTime.MinValue.
        /// </summary>
        public int COST_NUM { get; set; }
        public string COST_PERSON { get; set; }
        public DateTime START_DATE { get; set; }
        public DateTime END_DATE { get; set; }
        public string CREATE_USER { get; set; }
        public DateTime CREATE_DATE { get; set; }
    }
}
