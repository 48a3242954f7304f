using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 生产任务 MMS_ORDER（STATUS 为生产流程的当前步骤编码）
    /// </summary>
    public partial class MMS_ORDER
    {
        /// <summary>
        /// 任务号
        /// </summary>
        public string ORDER_ID { get; set; }

        /// <summary>
        /// 批次号
        /// </summary>
        public string BATCH_CODE { get; set; }

        /// <summary>
        /// 上级任务号（顶级为 100000）
        /// </summary>
        public string PARENT_ID { get; set; }

        public string MATERIAL_ID { get; set; }

        public string MATERIAL_NAME { get; set; }

        public double? MATERIAL_NUM { get; set; }

        /// <summary>
        /// 工段ID
        /// </summary>
        public string SECTION_ID { get; set; }

        public string SPEC_DSCR { get; set; }

        public string TEXTURE_DSCR { get; set; }

        /// <summary>
        /// 流程状态编码（G0 新建，J2 拆分排产，J3 接受 …）
        /// </summary>
        public string STATUS { get; set; }

        /// <summary>
        /// 0 未发送 1 已发送 2 已接收 3 已下达 4 已开工 5 已完工
        /// </summary>
        public decimal? ORDER_FLAG { get; set; }

        public DateTime? CREATE_DATE { get; set; }

        public string CREATE_USER { get; set; }

        /// <summary>
        /// 销售订单号
        /// </summary>
        public string MKM_ORDER_ID { get; set; }

        /// <summary>
        /// 物料清单行ID（MMS_ORDER_BILL.P_ID）
        /// </summary>
        public string BILL_ID { get; set; }

        public string REMARK { get; set; }

        public DateTime? PLAN_START_DATE { get; set; }

        public DateTime? PLAN_END_DATE { get; set; }

        /// <summary>
        /// 排产时间
        /// </summary>
        public DateTime? SCHEDULE_DATE { get; set; }

        public DateTime? ACTUAL_START_DATE { get; set; }

        public DateTime? ACTUAL_END_DATE { get; set; }

        /// <summary>
        /// 工段工期（h）
        /// </summary>
        public decimal? SECTION_DURATION { get; set; }
    }
}
