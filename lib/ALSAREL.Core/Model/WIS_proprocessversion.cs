/*
 * Plan-level process version copied from the default process when work is dispatched.
 * WIS_proprocessbill rows point to it by proprover_id.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 计划的工艺版本（派工时从默认工艺复制）WIS_proprocessversion
    /// </summary>
    public class WIS_proprocessversion
    {
        public int proprover_id { get; set; }

        public int pplan_id { get; set; }

        public string pplan_code { get; set; }

        public int prover_id { get; set; }

        /// <summary>
        /// probomver_id is nullable, so a process version can exist without a linked
        /// WIS_probomversion.
        /// </summary>
        public int? probomver_id { get; set; }

        public string material_id { get; set; }

        public string version { get; set; }

        public int isdefault { get; set; }

        public string create_userid { get; set; }

        public string create_username { get; set; }

        public DateTime create_time { get; set; }

        public string update_userid { get; set; }

        public string update_username { get; set; }

        /// <summary>
        /// update_time is non-nullable, so it holds DateTime.MinValue until it is set.
        /// </summary>
        public DateTime update_time { get; set; }
    }
}
