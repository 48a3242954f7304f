using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 异常处理记录 WIS_alertop（某次异常在某一处理人处的状态）
    /// </summary>
    public class WIS_alertop
    {
        /// <summary>
        /// 处理记录ID（自增）
        /// </summary>
        public int alertop_id { get; set; }

        /// <summary>
        /// 异常类型ID
        /// </summary>
        public int alert_id { get; set; }

        /// <summary>
        /// 处理顺序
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
        /// 发起人
        /// </summary>
        public string start_username { get; set; }

        /// <summary>
        /// 当前状态：已启动、正在解决中、已解决、未解决，报后续处理人
        /// </summary>
        public string current_state { get; set; }

        /// <summary>
        /// 启动时间
        /// </summary>
        public DateTime start_time { get; set; }

        /// <summary>
        /// 处理时间
        /// </summary>
        public DateTime dispose_time { get; set; }

        /// <summary>
        /// 处理用时（分钟）
        /// </summary>
        public double? dispos_num { get; set; }
    }
}
