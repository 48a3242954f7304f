/*
 * Maintains the user group tree in WELVALIA_USERGROUP, where each group has a PARENT_ID and a SEQ
 * among its siblings. Sequence assignment, reparenting and reordering are passed to TreeSeq with
 * this table and its key column. Deletion refuses groups with children and removes memberships and
 * role links before the group row.
 */
using System;
using System.Collections.Generic;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 用户组管理业务类（WELVALIA_USERGROUP）
    /// </summary>
    public partial class bllGroupManage
    {
        /// <summary>
        /// Table name shared by Insert, Update and the TreeSeq calls.
        /// </summary>
        private const string Table = "WELVALIA_USERGROUP";

        /// <summary>
        /// 新增用户组，排在同级最后
        /// </summary>
        /// <returns>大于 0 成功</returns>
        public int SaveGroup(WELVALIA_USERGROUP g)
        {
            // SEQ is taken from TreeSeq.NextSeq for the new parent before the insert, so the
            // stored row already carries its position.
            g.SEQ = TreeSeq.NextSeq(Table, "", g.PARENT_ID);
            return DbHelper.Insert(Table, g);
        }

        /// <summary>
        /// 按ID取用户组
        /// </summary>
        public WELVALIA_USERGROUP GetGroupbyID(string id)
        {
            return DbHelper.First<WELVALIA_USERGROUP>(DbHelper.Query("select * from WELVALIA_USERGROUP where USERGROUP_ID=@ID", new { ID = id }));
        }

        /// <summary>
        /// 修改用户组的编号、名称、备注、启用
        /// </summary>
        /// <returns>大于 0 成功</returns>
        public int EditUserGroupByID(WELVALIA_USERGROUP g)
        {
            return DbHelper.Update(Table, g, "USERGROUP_ID");
        }

        /// <summary>
        /// 删除用户组（有下级用户组时不删除）及其成员与角色关联
        /// </summary>
        /// <returns>删除的行数</returns>
        public int DelUserGroup(string id)
        {
            // A group with child groups returns 0 and deletes nothing, the same result as for an
            // unknown id.
            if (Convert.ToInt32(DbHelper.Scalar("select count(*) from WELVALIA_USERGROUP where PARENT_ID=@ID", new { ID = id })) > 0)
            {
                return 0;
            }
            // Membership rows and role links go first. The returned count covers only the group
            // row itself, so it is 1 or 0.
            DbHelper.Execute("delete from WELVALIA_USER_GROUP where USERGROUP_ID=@ID", new { ID = id });
            DbHelper.Execute("delete from WELVALIA_USERGROUP_ROLE where USERGROUP_ID=@ID", new { ID = id });
            return DbHelper.Execute("delete from WELVALIA_USERGROUP where USERGROUP_ID=@ID", new { ID = id });
        }

        /// <summary>
        /// 修改启用状态
        /// </summary>
        public void ChangeStatus(WELVALIA_USERGROUP g)
        {
            DbHelper.Execute("update WELVALIA_USERGROUP set ENABLE=@ENABLE where USERGROUP_ID=@ID", new { g.ENABLE, ID = g.USERGROUP_ID });
        }

        /// <summary>
        /// 拖为另一用户组的下级（排在最后）
        /// </summary>
        /// <returns>-1 失败</returns>
        public int ChangeParent(string id, string newParentId)
        {
            return TreeSeq.Append(Table, "USERGROUP_ID", "", id, newParentId);
        }

        /// <summary>
        /// 拖到目标用户组之前/之后，同级顺序重排
        /// </summary>
        /// <returns>-1 失败</returns>
        public int ChangeSeq(string id, string oppId, string position, string oldParentId, int oldSeq, int newSeq)
        {
            // Only id, oppId and position reach TreeSeq.Move.
            return TreeSeq.Move(Table, "USERGROUP_ID", "", id, oppId, position);
        }

        /// <summary>
        /// 全部用户组（按同级顺序）
        /// </summary>
        public List<WELVALIA_USERGROUP> GetList()
        {
            // Flat list: groups are ordered by SEQ, with ties broken by name.
            return DbHelper.ToList<WELVALIA_USERGROUP>(DbHelper.Query("select * from WELVALIA_USERGROUP order by SEQ, USERGROUP_NAME"));
        }
    }
}
