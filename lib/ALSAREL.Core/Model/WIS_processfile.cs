/*
 * Process file row for a material, process and version. Its attachment object name combines
 * material_id, probill_id and prof_id under attachment type 20, so changing any of them breaks the
 * link.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 工序文件 WIS_processfile（附件对象 <物料>_probill<工序>_profid<文件>，类型 20）
    /// </summary>
    public class WIS_processfile
    {
        /// <summary>
        /// 文件ID（自增）
        /// </summary>
        public int prof_id { get; set; }

        public string material_id { get; set; }

        /// <summary>
        /// probill_id and isdefault are nullable here, unlike the non-nullable fields in the plan
        /// copies.
        /// </summary>
        public int? probill_id { get; set; }

        public string version { get; set; }

        public int? isdefault { get; set; }

        /// <summary>
        /// 1 工艺图档 2 操作说明 3 检验说明
        /// </summary>
        public int? typeid { get; set; }

        public string create_userid { get; set; }

        public string create_username { get; set; }

        public string update_userid { get; set; }

        public string update_username { get; set; }

        /// <summary>
        /// create_time and update_time are nullable, so a row that has never been updated can hold
        /// null.
        /// </summary>
        public DateTime? create_time { get; set; }

        public DateTime? update_time { get; set; }
    }
}
