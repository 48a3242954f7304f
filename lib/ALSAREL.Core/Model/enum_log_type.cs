namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 日志类型（WELVALIA_LOG.LOG_TYPE，与 PELTARO.Component.Logging.LogType 同值）
    /// </summary>
    public enum enum_log_type
    {
        /// <summary>
        /// 用户登录
        /// </summary>
        用户登录 = 201
    }
}
