/*
 * Links a user, by user_id and user_name, to the warehouse in Warehouse_id. It adds a note and
 * creation fields, and kgy_id is a string key.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 仓库的库管员（WMS_KGY）
    /// </summary>
    public class WMS_kgy
    {
        public string kgy_id { get; set; }

        public int Warehouse_id { get; set; }

        public string user_id { get; set; }

        public string user_name { get; set; }

        public string note { get; set; }

        public string create_userid { get; set; }

        public DateTime create_time { get; set; }
    }
}
