/*
 * Inspection result against a work report, linked by bg_id and bg_code. ng_type sorts the counted
 * pieces into good, scrap or repair.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 报工检验记录 WIS_processCheck（ng_type：1 良品 2 报废 3 返修）
    /// </summary>
    public class WIS_processCheck
    {
        /// <summary>
        /// guid is a string key, not a System.Guid.
        /// </summary>
        public string guid { get; set; }

        public int bg_id { get; set; }

        public string bg_code { get; set; }

        public int ng_type { get; set; }

        public string ng_reason { get; set; }

        /// <summary>
        /// ng_num is an int count of pieces in this result.
        /// </summary>
        public int ng_num { get; set; }

        public string check_user_id { get; set; }

        public string check_user_name { get; set; }

        public DateTime check_time { get; set; }
    }
}
