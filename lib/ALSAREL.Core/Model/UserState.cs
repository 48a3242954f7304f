namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 用户在线状态（WELVALIA_USERINFO.STATE）
    /// </summary>
    public enum UserState
    {
        /// <summary>
        /// 离线
        /// </summary>
        Offline = 0,
        /// <summary>
        /// 在线
        /// </summary>
        Online = 1
    }
}
