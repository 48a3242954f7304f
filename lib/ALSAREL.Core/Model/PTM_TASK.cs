/*
 * After-sales task header. PTM_TASK_COST and PTM_MATERIAL_BILL rows point back to it by TASK_ID,
 * and TASK_STATUS moves it through its stages.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 售后任务单 PTM_TASK（TASK_STATUS：0 新建，1 已申请维修，2 物料已提交/审核，3 已放行）
    /// </summary>
    public class PTM_TASK
    {
        public string TASK_ID { get; set; }
        public string BODY_CODE { get; set; }
        public string CUSTOM_ID { get; set; }
        public string CUSTOM_CONTACTOR { get; set; }
        public string CUSTOM_TELPHONE { get; set; }
        public string MATERIAL_ID { get; set; }
        public string MATERIAL_NAME { get; set; }
        public string BATCH_CODE { get; set; }
        public string ORDER_ID { get; set; }
        public string PROBLEM_DSCR { get; set; }
        public string REASON { get; set; }
        public string HANDLE_METHOD { get; set; }
        public string HANDLE_RESULT { get; set; }
        public string CUSTOMER_EVALUATION { get; set; }
        public string HANDLE_PERSON { get; set; }
        /// <summary>
        /// HANDLE_DATE is a non-nullable DateTime, so a task that has not been handled holds
        /// DateTime.MinValue unless it is set.
        /// </summary>
        public DateTime HANDLE_DATE { get; set; }
        /// <summary>
        /// TASK_STATUS values 0 to 3 are only a convention, because the int property accepts any
        /// number and callers must keep to the listed stages.
        /// </summary>
        public int TASK_STATUS { get; set; }
        public int SATISFACTION_TYPE { get; set; }
        /// <summary>
        /// GUARANTEE_FLAG and SATISFACTION_TYPE are plain int codes that are not defined here.
        /// </summary>
        public int GUARANTEE_FLAG { get; set; }
        public string CREATE_USER { get; set; }
        public DateTime CREATE_DATE { get; set; }
    }
}
