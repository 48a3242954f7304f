/*
 * Maintains a user's rows in WELVALIA_USER_ROLE: one method clears them all and the other adds a
 * list. Replacing a user's roles therefore takes a clear followed by an add.
 */
using System;
using System.Collections.Generic;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 用户角色业务类（WELVALIA_USER_ROLE）
    /// </summary>
    public partial class bllUserRole
    {
        /// <summary>
        /// 删除用户的全部角色
        /// </summary>
        public bool deleteRoleChange(string userId)
        {
            try
            {
                DbHelper.Execute("delete from WELVALIA_USER_ROLE where USER_ID=@USER_ID", new { USER_ID = userId });
                // Returns true even when the user had no roles to delete; only an exception gives
                // false.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 给用户添加角色
        /// </summary>
        public bool updateUserRole(string userId, List<string> roleIds)
        {
            try
            {
                // Each role is inserted by its own statement, so inserts done before an exception
                // remain. Roles the user already holds are skipped by insert ignore, and a null
                // list lands in the catch as false.
                foreach (string roleId in roleIds)
                {
                    DbHelper.Execute("insert ignore into WELVALIA_USER_ROLE (USER_ID, ROLE_ID) values (@USER_ID, @ROLE_ID)", new { USER_ID = userId, ROLE_ID = roleId });
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
