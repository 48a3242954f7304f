/*
 * One BOM component line copied into a plan from WIS_bombill. It keeps its own copies of the
 * material's name, sort, type, source, unit and descriptions.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 计划的 BOM 组成（复制自 WIS_bombill，level_num = 计划数量 × 组成数量）WIS_probombill
    /// </summary>
    public class WIS_probombill
    {
        public int probombill_id { get; set; }

        /// <summary>
        /// parent_id is a string, while the other ids here are ints.
        /// </summary>
        public string parent_id { get; set; }

        public string material_id { get; set; }

        public int probomver_id { get; set; }

        public int bomver_id { get; set; }

        public int bombill_id { get; set; }

        /// <summary>
        /// single_num is the quantity per parent. For example, a plan of 10 with single_num 3 gives
        /// a level_num of 30, and because both are ints, fractional usage cannot be held.
        /// </summary>
        public int single_num { get; set; }

        public int level_num { get; set; }

        public string material_name { get; set; }

        public string material_sort { get; set; }

        public string material_sortname { get; set; }

        public string material_type { get; set; }

        public string material_resource { get; set; }

        public string material_unit { get; set; }

        public string MATERIAL_DSCR { get; set; }

        public string material_TEXTURE_DSCR { get; set; }

        public string material_SPEC_DSCR { get; set; }
    }
}
