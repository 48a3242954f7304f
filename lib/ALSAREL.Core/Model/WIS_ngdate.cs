/*
 * Defect record from an inspection. It ties the defect type, count and reason to the inspector,
 * the reporting worker, the plan, the work order, the process and the department.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 检验不良记录 WIS_ngdate（ng_typeid：0 无 1 可返工 2 工废 3 料废）
    /// </summary>
    public class WIS_ngdate
    {
        /// <summary>
        /// ng_typeid carries the numeric code from 0 to 3, while ngtype is a separate string, so
        /// the two can disagree if they are written separately.
        /// </summary>
        public int ng_typeid { get; set; }

        public string ngtype { get; set; }

        public string ng_reason { get; set; }

        /// <summary>
        /// ng_num is an int count of defective pieces for this record.
        /// </summary>
        public int ng_num { get; set; }

        public int check_id { get; set; }

        public string check_code { get; set; }

        public string bg_userid { get; set; }

        public string bg_user_num { get; set; }

        public string bg_username { get; set; }

        public DateTime check_time { get; set; }

        public string check_username { get; set; }

        public string check_userid { get; set; }

        public string check_user_num { get; set; }

        /// <summary>
        /// pplan_id and pg_id are non-nullable ints, so an unset row carries 0, not null.
        /// </summary>
        public int pplan_id { get; set; }

        public int pg_id { get; set; }

        public string pg_material_id { get; set; }

        public string process_name { get; set; }

        public string dept_id { get; set; }

        public string dept_name { get; set; }
    }
}
