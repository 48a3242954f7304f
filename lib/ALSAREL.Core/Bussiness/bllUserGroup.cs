/*
 * Maintains two link tables: the roles of user groups and the groups of users. Role changes take
 * explicit lists of ids to remove or add. updateUserGroup works out the difference between the
 * previous and newly checked groups itself. Each method runs one statement per id and turns any
 * exception into a failure value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using Ext.Net;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 用户组的角色（WELVALIA_USERGROUP_ROLE）与用户的用户组（WELVALIA_USER_GROUP）
    /// </summary>
    public partial class bllUserGroup
    {
        /// <summary>
        /// 可勾选的角色树
        /// </summary>
        public void InitRoleTree(NodeCollection root, bool flag)
        {
            // Delegates to bllRole, passing flag through.
            new bllRole().InitRoleTree(root, flag);
        }

        /// <summary>
        /// 用户组的角色（ROLE_ID）
        /// </summary>
        public DataTable getGroupOfRole(string groupId)
        {
            return DbHelper.Query("select ROLE_ID from WELVALIA_USERGROUP_ROLE where USERGROUP_ID=@ID", new { ID = groupId });
        }

        /// <summary>
        /// 删除用户组的这些角色
        /// </summary>
        public bool Del_USERGROUP_ROLE(string groupId, List<string> roleIds)
        {
            try
            {
                // Runs one delete per role. An id that is not linked deletes nothing and does not
                // count as an error.
                foreach (string roleId in roleIds)
                {
                    DbHelper.Execute("delete from WELVALIA_USERGROUP_ROLE where USERGROUP_ID=@ID and ROLE_ID=@ROLE_ID", new { ID = groupId, ROLE_ID = roleId });
                }
                return true;
            }
            catch (Exception)
            {
                // Any exception becomes false, without saying which role failed.
                return false;
            }
        }

        /// <summary>
        /// 给用户组添加角色
        /// </summary>
        /// <returns>添加的行数；-100 失败</returns>
        public int Add_USERGROUP_ROLE(string groupId, List<string> roleIds)
        {
            try
            {
                int count = 0;
                foreach (string roleId in roleIds)
                {
                    // insert ignore skips a pair that already exists under a unique key, so count
                    // includes only new links; adding roles A and B when A is already linked
                    // returns 1.
                    count += DbHelper.Execute("insert ignore into WELVALIA_USERGROUP_ROLE (USERGROUP_ID, ROLE_ID) values (@ID, @ROLE_ID)", new { ID = groupId, ROLE_ID = roleId });
                }
                return count;
            }
            catch (Exception)
            {
                // -100 separates failure from 0, which means nothing new was added.
                return -100;
            }
        }

        /// <summary>
        /// 更新用户的用户组：退出原有而未勾选的，加入勾选而原来没有的
        /// </summary>
        /// <param name="checkedIds">勾选的用户组；null 为一个也没勾选</param>
        /// <param name="previousIds">原有的用户组</param>
        public bool updateUserGroup(string userId, List<string> checkedIds, List<string> previousIds)
        {
            try
            {
                // A null checked list means every previous group gets removed.
                checkedIds = checkedIds ?? new List<string>();
                // A null previousIds throws inside the try, so the method returns false.
                foreach (string id in previousIds)
                {
                    if (!checkedIds.Contains(id))
                    {
                        // For example, previous {A,B} and checked {B,C}: A is removed here, C is
                        // added below, and B stays untouched.
                        DbHelper.Execute("delete from WELVALIA_USER_GROUP where USER_ID=@USER_ID and USERGROUP_ID=@ID", new { USER_ID = userId, ID = id });
                    }
                }
                foreach (string id in checkedIds)
                {
                    if (!previousIds.Contains(id))
                    {
                        // insert ignore tolerates a link that already exists even though it was
                        // missing from previousIds.
                        DbHelper.Execute("insert ignore into WELVALIA_USER_GROUP (USER_ID, USERGROUP_ID) values (@USER_ID, @ID)", new { USER_ID = userId, ID = id });
                    }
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
