/*
 * Serves the WELVALIA_MENU tree: which enabled menus and page buttons a user may see, the user's
 * quick menus, the Ext.Net tree used for menu maintenance, and saving, reordering and deleting
 * menus and buttons. Access is the union of menus granted to the user's enabled roles, whether
 * held directly or through enabled user groups; the user id "admin" skips this check. Rows with
 * MENU_TYPE 3 hang buttons under a page and are kept out of menu lists. Ordering among siblings is
 * kept in SEQ through TreeSeq.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;
using Ext.Net;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 菜单业务类（WELVALIA_MENU）：菜单维护、用户可用的菜单与按钮、快捷菜单、页面按钮
    /// </summary>
    public partial class bllMenu
    {
        private const string Table = "WELVALIA_MENU";
        /// <summary>
        /// Appended to where clauses, so it starts with " and" and needs a condition before it;
        /// that is why InitMenuTree uses "where 1=1".
        /// </summary>
        private const string NotButton = " and MENU_TYPE<>3";

        /// <summary>
        /// 用户持有的启用角色：直接授予的，以及所在启用用户组的
        /// </summary>
        internal const string UserRoleSql = "select r.ROLE_ID from WELVALIA_ROLE r where r.ENABLE=1 and (r.ROLE_ID in (select ROLE_ID from WELVALIA_USER_ROLE where USER_ID=@USER_ID) "
            + "or r.ROLE_ID in (select gr.ROLE_ID from WELVALIA_USERGROUP_ROLE gr join WELVALIA_USER_GROUP ug on ug.USERGROUP_ID=gr.USERGROUP_ID "
            + "join WELVALIA_USERGROUP g on g.USERGROUP_ID=gr.USERGROUP_ID where g.ENABLE=1 and ug.USER_ID=@USER_ID))";

        /// <summary>
        /// 用户可用的启用菜单（admin 为全部启用菜单），按顺序：MENU_ID、MENU_NAME、PARENT_ID、NAVIGATE_URL、NAVIGATE_TYPE、MENU_IMG…
        /// 授权了下级菜单时，其上级菜单一并列出
        /// </summary>
        public DataTable GetAllEnabledMenuByUser(string userId)
        {
            // All enabled non-button menus are read once; admin, in any letter case, gets them
            // all, and everyone else is filtered in memory.
            DataTable all = DbHelper.Query("select * from WELVALIA_MENU where ENABLE=1" + NotButton + " order by SEQ, MENU_NAME");
            if (string.Equals(userId, "admin", StringComparison.OrdinalIgnoreCase))
            {
                return all;
            }
            // UserRoleSql is embedded as a subquery and uses the same @USER_ID parameter; distinct
            // lists a menu once even when several roles grant it.
            DataTable granted = DbHelper.Query("select distinct MENU_ID from WELVALIA_ROLE_MENU where ROLE_ID in (" + UserRoleSql + ")", new { USER_ID = userId });
            Dictionary<string, DataRow> byId = new Dictionary<string, DataRow>();
            foreach (DataRow row in all.Rows)
            {
                // Indexed by MENU_ID so that parents can be found; a later duplicate id would
                // overwrite an earlier one.
                byId[row["MENU_ID"].ToString()] = row;
            }
            HashSet<string> keep = new HashSet<string>();
            foreach (DataRow row in granted.Rows)
            {
                string id = row[0].ToString();
                // Climbs from each granted menu up through its parents and keeps each one, so a
                // granted child never appears without its ancestors. The climb stops at an id that
                // isn't an enabled menu, such as the root 100000 or a disabled parent, or at an id
                // already kept, which avoids walking shared ancestors twice. Example: granting C
                // under B under A keeps C, B and A.
                while (byId.ContainsKey(id) && keep.Add(id))
                {
                    id = byId[id]["PARENT_ID"].ToString();
                }
            }
            // Clone copies only the schema; rows are then imported in the original SEQ, MENU_NAME
            // order.
            DataTable result = all.Clone();
            foreach (DataRow row in all.Rows)
            {
                if (keep.Contains(row["MENU_ID"].ToString()))
                {
                    result.ImportRow(row);
                }
            }
            return result;
        }

        /// <summary>
        /// 用户可用的页面菜单及是否已设为快捷菜单（N：0 否）
        /// </summary>
        public DataTable GetAllMenuByUser(string userId)
        {
            DataTable dt = GetAllEnabledMenuByUser(userId);
            DataTable quick = GetQuickMenuByUser(userId);
            // N is the number of matching quick-menu rows, so 0 means the menu is not among the
            // user's quick menus.
            dt.Columns.Add("N", typeof(int));
            // The loop runs backwards so that RemoveAt doesn't shift rows not yet visited; menus
            // without a NAVIGATE_URL are dropped.
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                DataRow row = dt.Rows[i];
                if (row["NAVIGATE_URL"].ToString() == "")
                {
                    dt.Rows.RemoveAt(i);
                    continue;
                }
                // The id is quoted for the DataTable.Select filter with single quotes doubled, so
                // an id containing ' still matches literally.
                row["N"] = quick.Select("MENU_ID='" + row["MENU_ID"].ToString().Replace("'", "''") + "'").Length;
            }
            return dt;
        }

        /// <summary>
        /// 用户的快捷菜单：MENU_ID、MENU_NAME、MENU_TITLE、MENU_URL
        /// </summary>
        public DataTable GetQuickMenuByUser(string userId)
        {
            // Only enabled menus are returned, so a disabled menu stays stored but hidden; order
            // follows the saved SEQ.
            return DbHelper.Query("select m.MENU_ID, m.MENU_NAME, m.MENU_TITLE, m.NAVIGATE_URL MENU_URL from WELVALIA_QUICK_MENU q "
                + "join WELVALIA_MENU m on m.MENU_ID=q.MENU_ID where q.USER_ID=@USER_ID and m.ENABLE=1 order by q.SEQ", new { USER_ID = userId });
        }

        /// <summary>
        /// 以所选菜单替换用户的快捷菜单
        /// </summary>
        public bool SaveQuickMenu(string userId, SelectedListItemCollection items)
        {
            try
            {
                // Delete-then-insert replaces the whole set, and SEQ follows the selection order
                // starting at 1. insert ignore makes MySQL skip a row that would break a unique
                // key, such as the same menu selected twice. Any exception is reported only as
                // false.
                DbHelper.Execute("delete from WELVALIA_QUICK_MENU where USER_ID=@USER_ID", new { USER_ID = userId });
                for (int i = 0; i < items.Count; i++)
                {
                    DbHelper.Execute("insert ignore into WELVALIA_QUICK_MENU (USER_ID, MENU_ID, SEQ) values (@USER_ID, @MENU_ID, @SEQ)",
                        new { USER_ID = userId, MENU_ID = items[i].Value, SEQ = i + 1 });
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 菜单维护树：根节点 100000，节点属性为菜单各列
        /// </summary>
        public NodeCollection InitMenuTree(NodeCollection root)
        {
            // A null collection is replaced with a new one, and the filled collection is returned
            // either way.
            if (root == null)
            {
                root = new NodeCollection();
            }
            // The root node is built here with NodeID 100000, the PARENT_ID of top-level menus, so
            // AddMenuNodes can start from it.
            Node top = new Node { NodeID = "100000", Text = "系统菜单", Icon = Icon.Application, Expanded = true };
            top.CustomAttributes.Add(new ConfigItem("MENU_ID", "100000", ParameterMode.Value));
            root.Add(top);
            // Maintenance shows every non-button menu, disabled ones included; a null checkedIds
            // means the nodes get no checkboxes.
            AddMenuNodes(DbHelper.Query("select * from WELVALIA_MENU where 1=1" + NotButton + " order by SEQ, MENU_NAME"), top, null);
            return root;
        }

        /// <summary>
        /// 按父节点ID把菜单行挂成子节点；checkedIds 不为 null 时节点带复选框
        /// </summary>
        internal static void AddMenuNodes(DataTable dt, Node parent, HashSet<string> checkedIds)
        {
            // Recursive: each call selects the rows whose PARENT_ID equals this node's id, with
            // quotes doubled for the Select filter, so the table is filtered once per node. A menu
            // whose parent can't be reached from the root is never attached.
            foreach (DataRow row in dt.Select("PARENT_ID='" + parent.NodeID.Replace("'", "''") + "'"))
            {
                Node node = new Node { NodeID = row["MENU_ID"].ToString(), Text = row["MENU_NAME"].ToString() };
                // Columns are copied as string custom attributes; every listed column must exist
                // in dt, or row[col] throws.
                foreach (string col in new[] { "MENU_ID", "PARENT_ID", "MENU_TITLE", "NAVIGATE_URL", "NAVIGATE_TYPE", "MENU_IMG", "MENU_TYPE", "SEQ", "ENABLE" })
                {
                    node.CustomAttributes.Add(new ConfigItem(col, row[col].ToString(), ParameterMode.Value));
                }
                if (checkedIds != null)
                {
                    node.Checked = checkedIds.Contains(node.NodeID);
                }
                parent.Children.Add(node);
                AddMenuNodes(dt, node, checkedIds);
                // Leaf and Expanded are set only after the children are added, so a node with
                // children is expanded and a node without them is a leaf.
                node.Leaf = node.Children.Count == 0;
                node.Expanded = !node.Leaf;
            }
        }

        /// <summary>
        /// 保存菜单：已有则修改，否则新增
        /// </summary>
        /// <returns>-1 失败</returns>
        public int SaveMenu(WELVALIA_MENU m)
        {
            // This overload decides insert or update by counting rows with this MENU_ID; the
            // anonymous member named MENU_ID supplies @MENU_ID.
            object exists = DbHelper.Scalar("select count(*) from WELVALIA_MENU where MENU_ID=@MENU_ID", new { m.MENU_ID });
            return SaveMenu(m, Convert.ToInt32(exists) > 0 ? m.MENU_ID : "");
        }

        /// <summary>
        /// 保存菜单
        /// </summary>
        /// <param name="menuId">"" 为新增（排在同级最后），否则修改</param>
        /// <returns>-1 失败</returns>
        public int SaveMenu(WELVALIA_MENU m, string menuId)
        {
            try
            {
                // An empty menuId means insert: SEQ comes from TreeSeq.NextSeq for the parent,
                // counting non-button rows only, CREATE_DATE is local time, and Insert's result is
                // returned unchanged.
                if (string.IsNullOrEmpty(menuId))
                {
                    m.SEQ = TreeSeq.NextSeq(Table, NotButton, m.PARENT_ID);
                    m.CREATE_DATE = DateTime.Now;
                    return DbHelper.Insert(Table, m);
                }
                // Update matches on m.MENU_ID; the menuId argument only chooses the branch, and
                // zero rows updated counts as failure.
                int result = DbHelper.Update(Table, m, "MENU_ID");
                return result > 0 ? result : -1;
            }
            catch (Exception)
            {
                // Any exception is turned into -1.
                return -1;
            }
        }

        /// <summary>
        /// 拖动菜单：append 成为目标的下级，before/after 排到目标之前/之后
        /// </summary>
        /// <returns>-1 失败</returns>
        public int ChangeSeq(string menuId, string oppMenuId, string position, string oldParentId, string newParentId, int oldSeq, int newSeq)
        {
            // append re-parents the menu under the target; before and after move it next to the
            // target, with the position string passed to TreeSeq.Move.
            int result = position == "append" ? TreeSeq.Append(Table, "MENU_ID", NotButton, menuId, oppMenuId)
                                              : TreeSeq.Move(Table, "MENU_ID", NotButton, menuId, oppMenuId, position);
            if (result != -1)
            {
                // After a successful move, MENU_TYPE is recomputed from the new parent: 1 under
                // root 100000, otherwise 2.
                DbHelper.Execute("update WELVALIA_MENU set MENU_TYPE=case PARENT_ID when '100000' then 1 else 2 end where MENU_ID=@MENU_ID", new { MENU_ID = menuId });
            }
            return result;
        }

        /// <summary>
        /// 删除菜单及其下级菜单、按钮挂接和角色授权
        /// </summary>
        /// <returns>-1 失败</returns>
        public int DeleteMenu(string menuId)
        {
            try
            {
                int count = 0;
                // Children, including button rows whose PARENT_ID is this menu, are deleted first
                // and depth-first, and their returned counts are added to the total.
                foreach (DataRow row in DbHelper.Query("select MENU_ID from WELVALIA_MENU where PARENT_ID=@MENU_ID", new { MENU_ID = menuId }).Rows)
                {
                    count += DeleteMenu(row[0].ToString());
                }
                // Role grants and quick-menu entries are removed before the menu row so that none
                // of them point at it.
                DbHelper.Execute("delete from WELVALIA_ROLE_MENU where MENU_ID=@MENU_ID", new { MENU_ID = menuId });
                DbHelper.Execute("delete from WELVALIA_QUICK_MENU where MENU_ID=@MENU_ID", new { MENU_ID = menuId });
                return count + DbHelper.Execute("delete from WELVALIA_MENU where MENU_ID=@MENU_ID", new { MENU_ID = menuId });
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 按ID取菜单
        /// </summary>
        public WELVALIA_MENU GetMenuByMenuId(string menuId)
        {
            return DbHelper.First<WELVALIA_MENU>(DbHelper.Query("select * from WELVALIA_MENU where MENU_ID=@MENU_ID", new { MENU_ID = menuId }));
        }

        /// <summary>
        /// 新页面按钮的顺序号（MAX_SEQ：现有最大顺序号加 1）
        /// </summary>
        public DataTable GetMinSeq()
        {
            // ifnull makes the first button get 1 when the table is empty.
            return DbHelper.Query("select ifnull(max(SEQ), 0) + 1 MAX_SEQ from WELVALIA_PAGECONTROL");
        }

        /// <summary>
        /// 按ID取页面按钮
        /// </summary>
        public DataTable GetButtonByButtonId(string id)
        {
            return DbHelper.Query("select * from WELVALIA_PAGECONTROL where CONTROL_ID=@ID", new { ID = id });
        }

        /// <summary>
        /// 保存页面按钮
        /// </summary>
        /// <param name="id">"" 为新增，否则修改</param>
        /// <returns>-1 失败</returns>
        public int SaveButton(WELVALIA_PAGECONTROL pc, string id)
        {
            try
            {
                // Uses the same -1 convention as SaveMenu; Update matches pc.CONTROL_ID, and the
                // id argument only chooses the branch.
                int result = string.IsNullOrEmpty(id) ? DbHelper.Insert("WELVALIA_PAGECONTROL", pc) : DbHelper.Update("WELVALIA_PAGECONTROL", pc, "CONTROL_ID");
                return result > 0 ? result : -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 页面（菜单）上用户可用的启用按钮（admin 为全部）：CONTROL_ID、CONTROL_NAME、CONTROL_IMG、CONTROL_ACTION
        /// </summary>
        public DataTable GetButtonByUserAndMenu(string userId, string menuId)
        {
            // Buttons hang off a page as MENU_TYPE 3 menu rows whose SOURCE_CONTROL_ID points into
            // WELVALIA_PAGECONTROL; both the menu row and the control must be enabled.
            string sql = "select c.CONTROL_ID, c.CONTROL_NAME, c.CONTROL_IMG, c.CONTROL_ACTION, m.MENU_ID from WELVALIA_MENU m "
                       + "join WELVALIA_PAGECONTROL c on c.CONTROL_ID=m.SOURCE_CONTROL_ID "
                       + "where m.PARENT_ID=@MENU_ID and m.MENU_TYPE=3 and m.ENABLE=1 and c.ENABLE=1";
            if (!string.Equals(userId, "admin", StringComparison.OrdinalIgnoreCase))
            {
                // Users other than admin only get button rows granted to their roles; @USER_ID is
                // referenced only by this appended clause.
                sql += " and m.MENU_ID in (select MENU_ID from WELVALIA_ROLE_MENU where ROLE_ID in (" + UserRoleSql + "))";
            }
            return DbHelper.Query(sql + " order by m.SEQ", new { MENU_ID = menuId, USER_ID = userId });
        }

        /// <summary>
        /// 菜单下某一子页面（按链接地址）的菜单ID：第 0 行第 0 列
        /// </summary>
        public DataTable GetSubPageMenuID(string menuId, string url)
        {
            // Matches the exact NAVIGATE_URL among non-button children; an unknown url gives an
            // empty table, which callers reading row 0 must allow for.
            return DbHelper.Query("select MENU_ID from WELVALIA_MENU where PARENT_ID=@MENU_ID and NAVIGATE_URL=@URL and MENU_TYPE<>3", new { MENU_ID = menuId, URL = url });
        }
    }
}
