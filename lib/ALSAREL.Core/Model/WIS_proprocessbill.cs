/*
 * One process step copied into a plan from WIS_processbill and linked to its plan version by
 * proprover_id.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 计划的工艺工序（复制自 WIS_processbill）WIS_proprocessbill
    /// </summary>
    public class WIS_proprocessbill
    {
        public int proprobill_id { get; set; }

        public int proprover_id { get; set; }

        public string material_id { get; set; }

        public int probill_id { get; set; }

        public int prover_id { get; set; }

        public string process_id { get; set; }

        public string process_code { get; set; }

        public string process_name { get; set; }

        public string process_dscr { get; set; }

        /// <summary>
        /// hour is a string here but a nullable double in WIS_pg, so the value must parse as a
        /// number when it is carried over.
        /// </summary>
        public string hour { get; set; }

        public string hourunit { get; set; }

        /// <summary>
        /// ischeck and isprepare are int flags.
        /// </summary>
        public int ischeck { get; set; }

        public int isprepare { get; set; }
    }
}
