using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 系统日志 WELVALIA_LOG
    /// </summary>
    public class WELVALIA_LOG
    {
        /// <summary>
        /// 日志ID（自增）
        /// </summary>
        public int? LOG_ID { get; set; }

        /// <summary>
        /// 日志类型（101 新增、102 修改、103 删除、201 登录、202 注销、203 页面访问、204 按钮、303 错误）
        /// </summary>
        public double LOG_TYPE { get; set; }

        /// <summary>
        /// 日志内容
        /// </summary>
        public string LOG_CONTENT { get; set; }

        /// <summary>
        /// 日志来源
        /// </summary>
        public string LOG_APP { get; set; }

        /// <summary>
        /// 记录日志的页面
        /// </summary>
        public string LOG_PAGE { get; set; }

        /// <summary>
        /// 记录人（用户ID）
        /// </summary>
        public string LOG_USERID { get; set; }

        /// <summary>
        /// 记录时间
        /// </summary>
        public DateTime? LOG_DATE { get; set; }
    }
}
