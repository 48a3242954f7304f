/*
 * Writes a log entry after overwriting LOG_ID with null and LOG_DATE with the current time, so
 * values set by the caller for either field are never stored.
 */
using System;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 系统日志业务类
    /// </summary>
    public static partial class bllLog
    {
        /// <summary>
        /// 保存日志（记录时间取当前时间）
        /// </summary>
        /// <param name="log">日志实体</param>
        public static void SaveLog(WELVALIA_LOG log)
        {
            log.LOG_ID = null;
            log.LOG_DATE = DateTime.Now;
            DbHelper.Insert("WELVALIA_LOG", log);
        }
    }
}
