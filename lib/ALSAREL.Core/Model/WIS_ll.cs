/*
 * Material requisition header raised against a work order. Its detail rows in WIS_llm point back
 * to it by ll_id.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 领料申请单 WIS_ll（车间终端按工单申请领料）
    /// </summary>
    public class WIS_ll
    {
        public string ll_id { get; set; }

        /// <summary>
        /// pg_id is the int work-order key matching WIS_pg.pg_id.
        /// </summary>
        public int pg_id { get; set; }

        public DateTime ll_date { get; set; }

        public string ll_deptid { get; set; }

        public string ll_userid { get; set; }

        public string ll_code { get; set; }
    }
}
