/*
 * Row of the bill-confirmation list. It joins one design submission's workflow data (batch,
 * process instance, activity) with the fields of its order line.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 料单确认列表的一行：一次设计提交（设计批次）对应的订单行
    /// </summary>
    public partial class MKM_ORDER_DETAIL_CUSTOM
    {
        /// <summary>
        /// 设计批次号（料单确认流程的业务记录“订单行ID#提交时间”）
        /// </summary>
        public string DESIGN_BATCH_ID { get; set; }

        /// <summary>
        /// Not nullable, so a row without a process instance reads as 0.
        /// </summary>
        public int PROCESSINSTANCEID { get; set; }

        public string ACTIVITY_GUID { get; set; }

        /// <summary>
        /// 订单行ID
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string ORDER_ID { get; set; }

        public string BATCH_CODE { get; set; }

        public string PROJECT_NAME { get; set; }

        public string MATERIAL_ID { get; set; }

        public string MATERIAL_NAME { get; set; }

        /// <summary>
        /// Nullable double, so the quantity may be absent and is not an exact decimal.
        /// </summary>
        public double? MATERIAL_NUM { get; set; }

        public DateTime? CREATE_DATE { get; set; }
    }
}
