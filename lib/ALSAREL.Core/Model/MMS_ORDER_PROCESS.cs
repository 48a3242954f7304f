/*
 * Process step on an order bill line, ordered by SEQ_NO, that holds a section, a process name,
 * designed hours and HOUR_COST.
 */
namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 订单清单行的工序 MMS_ORDER_PROCESS
    /// </summary>
    public partial class MMS_ORDER_PROCESS
    {
        public string P_ID { get; set; }

        public decimal? SEQ_NO { get; set; }

        public string SECTION_NAME { get; set; }

        public string PROCESS_NAME { get; set; }

        /// <summary>
        /// 设计工时（h）
        /// </summary>
        public decimal? HOUR { get; set; }

        /// <summary>
        /// Nullable like HOUR, so either may be null on a row.
        /// </summary>
        public decimal? HOUR_COST { get; set; }

        public string REMARK { get; set; }
    }
}
