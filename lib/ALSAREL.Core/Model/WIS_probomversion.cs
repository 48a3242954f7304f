/*
 * Plan-level BOM version copied from the default BOM when work is dispatched. WIS_probombill rows
 * point to it by probomver_id, and WIS_proprocessversion can point to it too.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 计划的 BOM 版本（派工时从默认 BOM 复制）WIS_probomversion
    /// </summary>
    public class WIS_probomversion
    {
        public int probomver_id { get; set; }

        public int pplan_id { get; set; }

        public string pplan_code { get; set; }

        /// <summary>
        /// The pg_material fields hold copies of the product's attributes taken when the version is
        /// copied, so they are stored with the plan rather than looked up.
        /// </summary>
        public string pg_material_id { get; set; }

        public string pg_material_name { get; set; }

        public string pg_material_sort { get; set; }

        public string pg_material_sortname { get; set; }

        public string pg_material_type { get; set; }

        public string pg_material_resource { get; set; }

        public string pg_material_unit { get; set; }

        public string pg_MATERIAL_DSCR { get; set; }

        public string pg_material_TEXTURE_DSCR { get; set; }

        public string pg_material_SPEC_DSCR { get; set; }

        public int bomber_id { get; set; }

        public string version { get; set; }

        /// <summary>
        /// isdefault is an int flag, and nothing here limits a plan to one default.
        /// </summary>
        public int isdefault { get; set; }

        public string create_userid { get; set; }

        public string create_username { get; set; }

        /// <summary>
        /// create_time is non-nullable, so an unset row holds DateTime.MinValue.
        /// </summary>
        public DateTime create_time { get; set; }
    }
}
