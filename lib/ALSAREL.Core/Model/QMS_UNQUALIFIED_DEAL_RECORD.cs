/*
 * Nonconforming-product handling row shared by arrival and production inspection. ORDER_TYPE tells
 * which kind it is, and STATUS records whether it has been handled.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 不合格品处理记录（P_ID 为检验指令ID；ORDER_TYPE 1 到货 2 生产；STATUS 0 未处理 1 已处理）
    /// </summary>
    public partial class QMS_UNQUALIFIED_DEAL_RECORD
    {
        /// <summary>
        /// P_ID holds the inspection instruction ID, so it matches QMS_INSTRUCTION.P_ID rather than
        /// being a key of its own.
        /// </summary>
        public string P_ID { get; set; }

        public string ORDER_ID { get; set; }

        public string ITEM_ID { get; set; }

        public string MATERIAL_ID { get; set; }

        public string MATERIAL_NAME { get; set; }

        public string SPEC_DSCR { get; set; }

        public string TEXTURE_DSCR { get; set; }

        public int? ORDER_NUM { get; set; }

        public int? TEST_NUM { get; set; }

        public int? UNQUALIFIED_NUM { get; set; }

        public string UNQUALIFIED_REASON { get; set; }

        public int? SEQ_NO { get; set; }

        /// <summary>
        /// STATUS here is a nullable int, whereas PMS_UNQUALIFIED_RECORD_DEAL keeps its status as a
        /// string, so the two are compared differently.
        /// </summary>
        public int? STATUS { get; set; }

        public string REMARK { get; set; }

        public DateTime? CREATE_DATE { get; set; }

        public string CREATE_USER { get; set; }

        /// <summary>
        /// ORDER_TYPE is a nullable int, while QMS_INSTRUCTION holds the same code as a nullable
        /// decimal.
        /// </summary>
        public int? ORDER_TYPE { get; set; }

        public string PROCESS_ID { get; set; }

        public string PROCESS_NAME { get; set; }

        public string BILL_ID { get; set; }

        /// <summary>
        /// DEAL_DATE stays null until it is set, and nothing here ties it to STATUS.
        /// </summary>
        public DateTime? DEAL_DATE { get; set; }

        public string DEAL_CONDITION { get; set; }
    }
}
