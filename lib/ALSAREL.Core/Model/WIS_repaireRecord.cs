/*
 * Repair order raised from an inspected work report, with status 0 meaning waiting to be
 * dispatched and 1 meaning dispatched.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 返修单 WIS_repaireRecord（status：0 待派工 1 已派工）
    /// </summary>
    public class WIS_repaireRecord
    {
        public string guid { get; set; }

        public string repaire_code { get; set; }

        /// <summary>
        /// source_bg_id, source_batch_code and source_pg_id point back to the report, batch and
        /// work order the repair came from.
        /// </summary>
        public int source_bg_id { get; set; }

        public string source_batch_code { get; set; }

        public int source_pg_id { get; set; }

        public int repaire_num { get; set; }

        /// <summary>
        /// status is an int, so values other than 0 and 1 are not rejected here.
        /// </summary>
        public int status { get; set; }

        public DateTime check_time { get; set; }

        public string check_user { get; set; }

        public DateTime record_time { get; set; }
    }
}
