namespace PELTARO.Component.Logging
{
    /// <summary>
    /// 日志类型（WELVALIA_LOG.LOG_TYPE）
    /// </summary>
    public enum LogType
    {
        /// <summary>
        /// 新增数据
        /// </summary>
        新增数据 = 101,
        /// <summary>
        /// 修改数据
        /// </summary>
        修改数据 = 102,
        /// <summary>
        /// 删除数据
        /// </summary>
        删除数据 = 103,
        /// <summary>
        /// 用户登录
        /// </summary>
        UserLogin = 201,
        /// <summary>
        /// 用户注销
        /// </summary>
        UserLogOut = 202,
        /// <summary>
        /// 页面访问
        /// </summary>
        PageVisit = 203
    }
}
