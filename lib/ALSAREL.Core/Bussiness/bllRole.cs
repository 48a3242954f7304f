/*
 * Backs the role administration screens. It builds Ext.Net trees for roles, menu permissions, tree
 * definitions and arbitrary data trees, and saves the checked IDs back. Each builder loads its
 * source once and recurses in memory from a root node, matching rows whose parent column equals
 * the parent node's NodeID. Permission saves replace a role's rows wholesale: delete them all,
 * then insert the posted IDs.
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
    /// 角色业务类（WELVALIA_ROLE）：角色维护、角色的菜单与按钮权限（WELVALIA_ROLE_MENU）、
    /// 层级树定义（WELVALIA_TREE）及角色的层级树节点权限（WELVALIA_ROLE_TREE）
    /// </summary>
    public partial class bllRole
    {
        /// <summary>
        /// 角色树：根节点 100000 下按上级角色排列
        /// </summary>
        public NodeCollection InitRoleTree(NodeCollection root)
        {
            // Passing null for check leaves Checked unset, so the nodes render without checkboxes.
            return BuildRoleTree(root, null);
        }

        /// <summary>
        /// 可勾选的角色树
        /// </summary>
        /// <param name="flag">角色节点初始勾选状态</param>
        public void InitRoleTree(NodeCollection root, bool flag)
        {
            // The returned collection is dropped. A null root would be built into a new collection
            // the caller never receives.
            BuildRoleTree(root, flag);
        }

        private NodeCollection BuildRoleTree(NodeCollection root, bool? check)
        {
            // A null root gets a fresh collection, which is then returned.
            if (root == null)
            {
                root = new NodeCollection();
            }
            Node top = new Node { NodeID = "100000", Text = "角色", Icon = Icon.Application, Expanded = true };
            top.CustomAttributes.Add(new ConfigItem("ROLE_ID", "100000", ParameterMode.Value));
            root.Add(top);
            // Roles are sorted by name, and DataTable.Select keeps that order, so siblings come
            // out alphabetically.
            AddRoleNodes(DbHelper.Query("select * from WELVALIA_ROLE order by ROLE_NAME"), top, check);
            return root;
        }

        private void AddRoleNodes(DataTable dt, Node parent, bool? check)
        {
            // This filter is a DataTable expression, not SQL. Doubling single quotes keeps an ID
            // containing ' from breaking it. Only roles with PARENT_ID 100000 appear at the top
            // level.
            foreach (DataRow row in dt.Select("PARENT_ID='" + parent.NodeID.Replace("'", "''") + "'"))
            {
                Node node = new Node { NodeID = row["ROLE_ID"].ToString(), Text = row["ROLE_NAME"].ToString(), Icon = Icon.GroupGreen, Checked = check };
                foreach (string col in new[] { "ROLE_ID", "PARENT_ID", "ROLE_NAME", "ROLE_REMARK", "ENABLE" })
                {
                    // A NULL column becomes DBNull, whose ToString gives "", so every listed
                    // attribute is present as a string.
                    node.CustomAttributes.Add(new ConfigItem(col, row[col].ToString(), ParameterMode.Value));
                }
                parent.Children.Add(node);
                AddRoleNodes(dt, node, check);
                // Leaf and Expanded are set after recursion, so roles with children open and
                // childless ones show as leaves.
                node.Leaf = node.Children.Count == 0;
                node.Expanded = !node.Leaf;
            }
        }

        /// <summary>
        /// 按ID取角色
        /// </summary>
        public WELVALIA_ROLE GetRoleByRoleId(string id)
        {
            return DbHelper.First<WELVALIA_ROLE>(DbHelper.Query("select * from WELVALIA_ROLE where ROLE_ID=@ID", new { ID = id }));
        }

        /// <summary>
        /// 删除角色（有下级角色时不删除）及其授权与用户、用户组关联
        /// </summary>
        /// <returns>-1 失败</returns>
        public int DeleteRole(string id)
        {
            try
            {
                // A role with child roles is refused with -1, the same code as any other failure.
                if (Convert.ToInt32(DbHelper.Scalar("select count(*) from WELVALIA_ROLE where PARENT_ID=@ID", new { ID = id })) > 0)
                {
                    return -1;
                }
                // Grants, tree grants, and user and user-group links are removed before the role
                // row. They run as separate statements, so an exception midway leaves earlier
                // deletes applied.
                foreach (string table in new[] { "WELVALIA_ROLE_MENU", "WELVALIA_ROLE_TREE", "WELVALIA_USER_ROLE", "WELVALIA_USERGROUP_ROLE" })
                {
                    DbHelper.Execute("delete from " + table + " where ROLE_ID=@ID", new { ID = id });
                }
                int result = DbHelper.Execute("delete from WELVALIA_ROLE where ROLE_ID=@ID", new { ID = id });
                // An unknown id deletes nothing and returns -1.
                return result > 0 ? result : -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 保存角色
        /// </summary>
        /// <param name="roleId">"" 为新增，否则修改</param>
        /// <returns>-1 失败</returns>
        public int SaveRole(WELVALIA_ROLE r, string roleId)
        {
            try
            {
                int result;
                // A null or empty roleId means insert; otherwise the update is keyed by r.ROLE_ID,
                // not by the roleId argument.
                if (string.IsNullOrEmpty(roleId))
                {
                    r.CREATE_DATE = DateTime.Now;
                    result = DbHelper.Insert("WELVALIA_ROLE", r);
                }
                else
                {
                    r.MODIFY_DATE = DateTime.Now;
                    result = DbHelper.Update("WELVALIA_ROLE", r, "ROLE_ID");
                }
                return result > 0 ? result : -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 权限树：全部菜单及其挂接的按钮，角色已有的勾选
        /// </summary>
        public void InitPermissionTree(NodeCollection root, string roleId)
        {
            Node top = new Node { NodeID = "100000", Text = "系统菜单", Icon = Icon.Application, Expanded = true };
            root.Add(top);
            // The role's granted MENU_IDs are collected into a set and passed to
            // bllMenu.AddMenuNodes together with all menu rows.
            HashSet<string> granted = new HashSet<string>();
            foreach (DataRow row in DbHelper.Query("select MENU_ID from WELVALIA_ROLE_MENU where ROLE_ID=@ROLE_ID", new { ROLE_ID = roleId }).Rows)
            {
                granted.Add(row[0].ToString());
            }
            bllMenu.AddMenuNodes(DbHelper.Query("select * from WELVALIA_MENU order by SEQ, MENU_NAME"), top, granted);
        }

        /// <summary>
        /// 以所选菜单/按钮（JSON 数组：MENU_ID）替换角色的权限
        /// </summary>
        public bool SaveRoleMenu(string json, string roleId)
        {
            // A null treeId means no TREE_ID column is written and no tree filter is applied.
            return SaveIds("WELVALIA_ROLE_MENU", "MENU_ID", json, roleId, null);
        }

        /// <summary>
        /// 以所选节点（JSON 数组：节点ID）替换角色在层级树上的权限
        /// </summary>
        public bool SaveAllNodeTree(string json, string roleId, string treeId)
        {
            return SaveIds("WELVALIA_ROLE_TREE", "NODE_ID", json, roleId, treeId);
        }

        private static bool SaveIds(string table, string column, string json, string roleId, string treeId)
        {
            // Without a role ID nothing is deleted or inserted.
            if (string.IsNullOrEmpty(roleId))
            {
                return false;
            }
            try
            {
                // With a treeId the delete is limited to that tree, so the role's grants on other
                // trees survive.
                string tree = treeId == null ? "" : " and TREE_ID=@TREE_ID";
                // Old rows go first. Posting ["a","b"] deletes all of them, then inserts a and b;
                // an exception midway leaves only the IDs inserted so far.
                DbHelper.Execute("delete from " + table + " where ROLE_ID=@ROLE_ID" + tree, new { ROLE_ID = roleId, TREE_ID = treeId });
                // A null or empty json is treated as [], which clears all of the role's grants.
                foreach (string id in JSON.Deserialize<List<string>>(string.IsNullOrEmpty(json) ? "[]" : json))
                {
                    // insert ignore makes MySQL skip a row that would violate a key, such as an ID
                    // repeated in the array, instead of throwing.
                    DbHelper.Execute("insert ignore into " + table + " (ROLE_ID, " + column + (treeId == null ? "" : ", TREE_ID") + ") values (@ROLE_ID, @ID" + (treeId == null ? "" : ", @TREE_ID") + ")",
                        new { ROLE_ID = roleId, ID = id, TREE_ID = treeId });
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 层级树定义列表（节点属性为定义各列）
        /// </summary>
        public void InitNodeTreeList(NodeCollection root)
        {
            // Clearing first lets the same collection be refilled on refresh without duplicating
            // nodes.
            root.Clear();
            Node top = new Node { NodeID = "100000", Text = "层级树", Icon = Icon.Application, Expanded = true };
            root.Add(top);
            AddTreeNodes(DbHelper.Query("select * from WELVALIA_TREE order by TREE_ID"), top);
        }

        private void AddTreeNodes(DataTable dt, Node parent)
        {
            // Only definitions with PARENT_TREE_ID 100000 appear at the top level.
            foreach (DataRow row in dt.Select("PARENT_TREE_ID='" + parent.NodeID.Replace("'", "''") + "'"))
            {
                Node node = new Node { NodeID = row["TREE_ID"].ToString(), Text = row["TREE_NAME"].ToString() };
                // TREE_CONTENT holds the SQL text that InitNodeTree later runs to build the data
                // tree.
                foreach (string col in new[] { "TREE_ID", "TREE_NAME", "TREE_CONTENT", "ROOT_ID", "ROOT_NAME", "TREE_TYPE" })
                {
                    node.CustomAttributes.Add(new ConfigItem(col, row[col].ToString(), ParameterMode.Value));
                }
                parent.Children.Add(node);
                AddTreeNodes(dt, node);
                node.Leaf = node.Children.Count == 0;
                node.Expanded = !node.Leaf;
            }
        }

        /// <summary>
        /// 按层级树定义生成数据树（TREE_CONTENT 查询的列：节点ID、上级ID、名称），角色已有的节点勾选
        /// </summary>
        public void InitNodeTree(NodeCollection root, string treeContent, string rootId, string rootName, string roleId, string treeId)
        {
            root.Clear();
            // The root node's ID comes from the definition's ROOT_ID. Data rows whose parent
            // column equals it become the first level.
            Node top = new Node { NodeID = rootId, Text = rootName, Icon = Icon.Folder, Expanded = true };
            root.Add(top);
            HashSet<string> granted = new HashSet<string>();
            foreach (DataRow row in DbHelper.Query("select NODE_ID from WELVALIA_ROLE_TREE where ROLE_ID=@ROLE_ID and TREE_ID=@TREE_ID", new { ROLE_ID = roleId, TREE_ID = treeId }).Rows)
            {
                granted.Add(row[0].ToString());
            }
            // The stored SQL is run as it is. Its first three columns are read by position as node
            // ID, parent ID and name, so their order matters but their names do not.
            DataTable dt = DbHelper.Query(treeContent);
            AddDataNodes(dt, top, granted, 0);
        }

        private void AddDataNodes(DataTable dt, Node parent, HashSet<string> granted, int depth)
        {
            foreach (DataRow row in dt.Rows)
            {
                // The call at depth 21 adds nothing, so at most 21 levels hang below the root and
                // a parent cycle in the data stops there. Every level still scans all the rows.
                if (row[1].ToString() != parent.NodeID || depth > 20)
                {
                    continue;
                }
                // Checked is set on every node, so each data node shows a checkbox, ticked if the
                // role already holds it.
                Node node = new Node { NodeID = row[0].ToString(), Text = row[2].ToString(), Checked = granted.Contains(row[0].ToString()) };
                parent.Children.Add(node);
                AddDataNodes(dt, node, granted, depth + 1);
                node.Leaf = node.Children.Count == 0;
                node.Expanded = !node.Leaf;
            }
        }

        /// <summary>
        /// 保存层级树定义（按 TREE_ID 新增或修改）
        /// </summary>
        /// <returns>大于 0 成功</returns>
        public int SaveTree(WELVALIA_TREE t)
        {
            try
            {
                // An upsert keyed by TREE_ID: a new ID inserts, and an existing one has every
                // other column overwritten. A null TREE_TYPE is saved as 0.
                return DbHelper.Execute("insert into WELVALIA_TREE (TREE_ID, PARENT_TREE_ID, TREE_NAME, TREE_CONTENT, ROOT_ID, ROOT_NAME, TREE_TYPE) "
                    + "values (@TREE_ID, @PARENT_TREE_ID, @TREE_NAME, @TREE_CONTENT, @ROOT_ID, @ROOT_NAME, @TREE_TYPE) on duplicate key update "
                    + "PARENT_TREE_ID=values(PARENT_TREE_ID), TREE_NAME=values(TREE_NAME), TREE_CONTENT=values(TREE_CONTENT), ROOT_ID=values(ROOT_ID), "
                    + "ROOT_NAME=values(ROOT_NAME), TREE_TYPE=values(TREE_TYPE)",
                    new { t.TREE_ID, t.PARENT_TREE_ID, t.TREE_NAME, t.TREE_CONTENT, t.ROOT_ID, t.ROOT_NAME, TREE_TYPE = t.TREE_TYPE ?? 0 });
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 按编号取层级树定义
        /// </summary>
        public WELVALIA_TREE GetTreeByTreeId(string id)
        {
            return DbHelper.First<WELVALIA_TREE>(DbHelper.Query("select * from WELVALIA_TREE where TREE_ID=@ID", new { ID = id }));
        }

        /// <summary>
        /// 删除层级树定义及角色在其上的权限
        /// </summary>
        /// <returns>大于 0 成功</returns>
        public int DeleteTreeByTreeId(string id)
        {
            // The role grants on this tree are removed first. The returned count covers only the
            // definition row, and child definitions are left in place.
            DbHelper.Execute("delete from WELVALIA_ROLE_TREE where TREE_ID=@ID", new { ID = id });
            return DbHelper.Execute("delete from WELVALIA_TREE where TREE_ID=@ID", new { ID = id });
        }
    }
}
