/*
 * Answers two user lookups against WELVALIA_USERINFO through DbHelper. The name lookup never
 * returns null: it uses bllUserManage.GetUser and builds a record itself when no row exists. The
 * other lookup lists the enabled users of one department.
 */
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
            WELVALIA_USERINFO user = new bllUserManage().GetUser(userId);
            // With no stored row, the name is the id itself, or 系统管理员 for admin. A null id gives
            // an empty name, but USER_ID stays null.
            return user ?? new WELVALIA_USERINFO { USER_ID = userId, USER_NAME = userId == "admin" ? "系统管理员" : userId ?? "" };
        }

        /// <summary>
        /// 某部门（岗位所属部门）的启用用户：USER_ID、USER_NUM、USER_NAME、USER_ACCOUNT；部门为空或根 100000 时为全部
        /// </summary>
        public System.Data.DataTable getListByOrgID_1(string orgId)
        {
            return DbHelper.Query("select u.USER_ID, u.USER_NUM, u.USER_NAME, u.USER_ACCOUNT from WELVALIA_USERINFO u where u.ENABLE=1 and (@ORG='' or @ORG='100000' or exists "
                + "(select 1 from WELVALIA_USER_POSITION up join WELVALIA_POSITION p on p.P_ID=up.POSITION_ID where up.USER_ID=u.USER_ID and p.DEPT_ID=@ORG)) order by u.USER_NUM", new { ORG = orgId ?? "" });
        }
    }
}
