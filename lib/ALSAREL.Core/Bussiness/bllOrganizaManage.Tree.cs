/*
 * Builds the department tree for an Ext.Net tree panel and lists a department's direct children.
 * InitTree loads every department row in one query and hangs them under a fixed root node with ID
 * 100000. AddChildren then walks that in-memory table recursively by PARENT_ID, so the whole tree
 * comes from a single round trip.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;
using Ext.Net;

namespace ALSAREL.Core.Bussiness
{
    public partial class bllOrganizaManage
    {
        /// <summary>
        /// 部门树：根 100000（全部）→ 各级部门；节点带属性 ORGANIZATION_ID
        /// </summary>
        public void InitTree(NodeCollection root)
        {
            // Ordering by SEQ and then by name sets the sibling order, because AddChildren keeps
            // the table's row order when it filters.
            DataTable dt = DbHelper.Query("select ORGANIZATION_ID, PARENT_ID, ORGANIZATION_NAME from WELVALIA_ORGANIZATION order by SEQ, ORGANIZATION_NAME");
            Node top = new Node { NodeID = "100000", Text = "全部部门", Icon = Icon.House, Expanded = true };
            top.CustomAttributes.Add(new ConfigItem("ORGANIZATION_ID", "100000", ParameterMode.Value));
            root.Add(top);
            AddChildren(top, dt, "100000");
        }

        private static void AddChildren(Node parent, DataTable dt, string parentId)
        {
            // Each call rescans every row, so building costs rows times nodes. A row whose
            // PARENT_ID matches no node already built never appears in the tree.
            foreach (DataRow row in dt.Rows.Cast<DataRow>().Where(r => r["PARENT_ID"].ToString() == parentId))
            {
                string id = row["ORGANIZATION_ID"].ToString();
                Node node = new Node { NodeID = id, Text = row["ORGANIZATION_NAME"].ToString(), Icon = Icon.BuildingKey, Expanded = true };
                node.CustomAttributes.Add(new ConfigItem("ORGANIZATION_ID", id, ParameterMode.Value));
                parent.Children.Add(node);
                AddChildren(node, dt, id);
            }
            // Leaf is set only after the loop over children, so the expand arrow shows only on
            // departments that actually have children.
            parent.Leaf = parent.Children.Count == 0;
        }

        /// <summary>
        /// 某部门的下级部门
        /// </summary>
        public List<WELVALIA_ORGANIZATION> GetOriganizationbyParentID(string parentId)
        {
            // Returns direct children only, not deeper descendants.
            return DbHelper.ToList<WELVALIA_ORGANIZATION>(DbHelper.Query("select * from WELVALIA_ORGANIZATION where PARENT_ID=@parentId order by SEQ", new { parentId }));
        }
    }
}
