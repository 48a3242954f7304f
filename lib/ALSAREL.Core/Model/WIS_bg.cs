/*
 * Work-report row for one process on a work order. It records the reporter, time span, output
 * counts split into good, material scrap, process scrap and repair, and whether the report has
 * been inspected.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 报工单 WIS_bg（ischecked：0 待检验 1 已检验）
    /// </summary>
    public class WIS_bg
    {
        public string bg_code { get; set; }

        public int pg_id { get; set; }

        public string pg_code { get; set; }

        public int pplan_id { get; set; }

        public string pplan_code { get; set; }

        public string batch_code { get; set; }

        public int pg_typeid { get; set; }

        public string pg_material_id { get; set; }

        public string pg_material_name { get; set; }

        public string process_code { get; set; }

        public string process_name { get; set; }

        public string bg_userid { get; set; }

        public string bg_username { get; set; }

        /// <summary>
        /// bg_begin and bg_end are non-nullable, and nothing here checks that the begin time comes
        /// before the end time.
        /// </summary>
        public DateTime bg_begin { get; set; }

        public DateTime bg_end { get; set; }

        /// <summary>
        /// bg_num, good_num, material_dust, process_dust and fix_num are separate ints, and no code
        /// here makes the parts add up to bg_num.
        /// </summary>
        public int bg_num { get; set; }

        public int good_num { get; set; }

        public int material_dust { get; set; }

        public int process_dust { get; set; }

        public int fix_num { get; set; }

        /// <summary>
        /// ischecked is an int holding 0 or 1 by convention, not a bool.
        /// </summary>
        public int ischecked { get; set; }
    }
}
