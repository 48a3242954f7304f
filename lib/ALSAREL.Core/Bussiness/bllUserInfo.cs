using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 用户信息（WELVALIA_USERINFO）
    /// </summary>
    public partial class bllUserInfo
    {
        /// <summary>
        /// 用户及其姓名；管理员（admin）不在用户表中，名为“系统管理员”；其他不存在的用户名即为其编号
        /// </summary>
        public WELVALIA_USERINFO GetUserName(string userId)
        {
            WELVALIA_USERINFO user = DbHelper.First<WELVALIA_USERINFO>(DbHelper.Query("select * from WELVALIA_USERINFO where USER_ID=@ID", new { ID = userId }));
            return user ?? new WELVALIA_USERINFO { USER_ID = userId, USER_NAME = userId == "admin" ? "系统管理员" : userId ?? "" };
        }
    }
}
