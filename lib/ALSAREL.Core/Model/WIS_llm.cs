/*
 * Requisition detail line linked to WIS_ll by ll_id and ordered by seq.
 */
namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 领料申请明细 WIS_llm（sl_num 应领数量，ll_num 申领数量）
    /// </summary>
    public class WIS_llm
    {
        public string llm_id { get; set; }

        public string ll_id { get; set; }

        public string material_id { get; set; }

        /// <summary>
        /// sl_num and ll_num are doubles, so fractional quantities are allowed, and nothing here
        /// keeps ll_num within sl_num.
        /// </summary>
        public double sl_num { get; set; }

        public double ll_num { get; set; }

        public int seq { get; set; }
    }
}
