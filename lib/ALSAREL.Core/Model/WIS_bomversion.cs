using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// BOM 与工艺版本 WIS_bomversion（每个物料一个默认版本）
    /// </summary>
    public class WIS_bomversion
    {
        /// <summary>
        /// 版本ID（自增）
        /// </summary>
        public int bomver_id { get; set; }

        public string material_id { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        public string version { get; set; }

        /// <summary>
        /// 是否默认：1 是 0 否
        /// </summary>
        public int? isdefault { get; set; }

        public string create_userid { get; set; }

        public string create_username { get; set; }

        public DateTime? create_time { get; set; }

        public string update_userid { get; set; }

        public string update_username { get; set; }

        public DateTime? update_time { get; set; }
    }
}
