/*
 * Outbound order line for one material, raised either as a production reservation or as an
 * after-sales spare-part shipment according to ORDER_TYPE. STATUS 0 means nothing has been issued
 * yet.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 出库单 WMS_OUTBOUND_ORDER
    /// </summary>
    public class WMS_OUTBOUND_ORDER
    {
        public string P_ID { get; set; }
        /// <summary>
        /// 工单号（生产任务号、售后任务单号）
        /// </summary>
        public string ORDER_ID { get; set; }
        /// <summary>
        /// 来源单号（批号、发货单号）
        /// </summary>
        public string RESOURCE_ID { get; set; }
        /// <summary>
        /// 0 生产预约出库，1 售后备件发货
        /// </summary>
        public int ORDER_TYPE { get; set; }
        public string MATERIAL_ID { get; set; }
        public string MATERIAL_NAME { get; set; }
        /// <summary>
        /// MATERIAL_NUM and OUTBOUND_NUM are doubles, and nothing here keeps OUTBOUND_NUM within
        /// MATERIAL_NUM.
        /// </summary>
        public double MATERIAL_NUM { get; set; }
        public double OUTBOUND_NUM { get; set; }
        /// <summary>
        /// 0 未出库
        /// </summary>
        public int STATUS { get; set; }
        /// <summary>
        /// SEQ_NO is nullable, so rows without it have no defined order.
        /// </summary>
        public int? SEQ_NO { get; set; }
        public string CREATE_USER { get; set; }
        /// <summary>
        /// CREATE_DATE is non-nullable, so an unset row holds DateTime.MinValue.
        /// </summary>
        public DateTime CREATE_DATE { get; set; }
        public string REMARK { get; set; }
    }
}
