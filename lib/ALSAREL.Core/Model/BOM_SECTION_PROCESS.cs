/*
 * Links one section to one process and carries the hours, the hour cost and an ordering number for
 * that pairing, plus audit fields.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 工段与工序的关系 BOM_SECTION_PROCESS
    /// </summary>
    public partial class BOM_SECTION_PROCESS
    {
        public string P_ID { get; set; }

        public string SECTION_ID { get; set; }

        public string PROCESS_ID { get; set; }

        public decimal? HOUR { get; set; }

        /// <summary>
        /// HOUR_COST is stored on its own; nothing in this class derives it from HOUR.
        /// </summary>
        public decimal? HOUR_COST { get; set; }

        /// <summary>
        /// The ordering number is a nullable decimal rather than an integer, so a row may have no
        /// position at all.
        /// </summary>
        public decimal? SEQ_NO { get; set; }

        public string REMARK { get; set; }

        public string CREATE_USER { get; set; }

        public DateTime? CREATE_DATE { get; set; }

        public string MODIFY_USER { get; set; }

        public DateTime? MODIFY_DATE { get; set; }

        /// <summary>
        /// 关联的工序（查询时带出，不入库）
        /// </summary>
        public BOM_PROCESS BOM_PROCESS { get; set; }
    }
}
