using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 异常处理流程 WIS_alertflow（每个处理人一行，按 flow_num 逐级上报）
    /// </summary>
    public class WIS_alertflow
    {
        /// <summary>
        /// 流程ID（自增；-1 表示新增）
        /// </summary>
        public int flow_id { get; set; }

        /// <summary>
        /// 异常类型ID
        /// </summary>
        public int alter_id { get; set; }

        /// <summary>
        /// 处理顺序（1 起）
        /// </summary>
        public int flow_num { get; set; }

        /// <summary>
        /// 处理人姓名
        /// </summary>
        public string flow_username { get; set; }

        /// <summary>
        /// 处理人工号
        /// </summary>
        public string flow_userid { get; set; }

        /// <summary>
        /// 通知内容
        /// </summary>
        public string flow_msg { get; set; }

        /// <summary>
        /// 允许处理时间（分钟）
        /// </summary>
        public int permission_time { get; set; }

        public string create_username { get; set; }

        public string create_userid { get; set; }

        public DateTime create_time { get; set; }
    }
}
