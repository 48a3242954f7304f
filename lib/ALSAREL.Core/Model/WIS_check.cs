/*
 * Tablet inspection row for a work order and plan, recording the inspector, time, count, process
 * and department.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 平板检验单 WIS_check（typeid：2 首检 3 巡检 4 完工检）
    /// </summary>
    public class WIS_check
    {
        /// <summary>
        /// Only 2, 3 and 4 are listed for typeid, but the int property accepts any value.
        /// </summary>
        public int typeid { get; set; }

        public int pplan_id { get; set; }

        public int pg_id { get; set; }

        /// <summary>
        /// check_num is an int count.
        /// </summary>
        public int check_num { get; set; }

        public string check_username { get; set; }

        public string check_user_id { get; set; }

        public DateTime check_time { get; set; }

        public string pg_material_id { get; set; }

        public string process_name { get; set; }

        public string dept_id { get; set; }

        public string dept_name { get; set; }
    }
}
