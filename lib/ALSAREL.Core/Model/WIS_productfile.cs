using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 产品电子档案 WIS_productfile
    /// </summary>
    public class WIS_productfile
    {
        /// <summary>
        /// 档案ID（自增）
        /// </summary>
        public int pf_id { get; set; }

        /// <summary>
        /// 存放目录（相对档案根目录）
        /// </summary>
        public string path { get; set; }

        /// <summary>
        /// 产品（物料）编号
        /// </summary>
        public string material_id { get; set; }

        /// <summary>
        /// 版本
        /// </summary>
        public string version { get; set; }

        /// <summary>
        /// 类型：1 产品图档 2 操作说明 3 检验说明
        /// </summary>
        public int typeid { get; set; }

        /// <summary>
        /// 是否默认：1 是 0 否
        /// </summary>
        public int isdefault { get; set; }

        public string create_userid { get; set; }

        public string create_username { get; set; }

        public string update_userid { get; set; }

        public string update_username { get; set; }

        public DateTime create_time { get; set; }

        public DateTime update_time { get; set; }
    }
}
