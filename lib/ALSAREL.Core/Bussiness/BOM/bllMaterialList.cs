/*
 * Builds the material category tree under category 100000 for Ext.Net. InitDevTree loads all
 * categories and all category attributes, storing the attributes in the attris field, then ToNode
 * recurses from the top category. ToNode attaches each category's columns and attribute list as
 * node attributes. ToNode reads attris, so it depends on InitDevTree having loaded it first. With
 * a name filter, a child is kept only if it matches or still has kept children, and its parent is
 * expanded.
 */
using System.Collections.Generic;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;
using Ext.Net;

namespace ALSAREL.Core.Bussiness.BOM
{
    /// <summary>
    /// 物料分类树（根 100000）
    /// </summary>
    public partial class bllMaterialList
    {
        /// <summary>
        /// 整棵分类树填入 root（为 null 时新建），返回 root
        /// </summary>
        public NodeCollection InitTree(NodeCollection root)
        {
            return InitDevTree(root, "");
        }

        /// <summary>
        /// 分类树：只保留名称（或描述）包含 name 的分类及其上级；name 为空时为整棵树
        /// </summary>
        public NodeCollection InitDevTree(NodeCollection root, string name)
        {
            if (root == null) root = new NodeCollection();
            root.Clear();
            List<BOM_MATERIAL_SORT> sorts = new bllMaterial().GetMateID();
            // Attributes are loaded once per tree build and filtered in memory for each category,
            // ordered by SEQ_NO within a category.
            attris = DbHelper.ToList<BOM_SORT_ATTRI>(DbHelper.Query("select * from BOM_SORT_ATTRI order by SORT_ID, SEQ_NO"));
            // A missing 100000 row is replaced by a placeholder, so the tree always has a root.
            BOM_MATERIAL_SORT top = sorts.FirstOrDefault(s => s.SORT_ID == "100000") ?? new BOM_MATERIAL_SORT { SORT_ID = "100000", SORT_NAME = "物料分类" };
            // A null name is treated as "", which disables filtering.
            Node node = ToNode(top, sorts, name ?? "");
            node.Expanded = true;
            root.Add(node);
            return root;
        }

        /// <summary>
        /// 各分类的属性
        /// </summary>
        private List<BOM_SORT_ATTRI> attris;

        private Node ToNode(BOM_MATERIAL_SORT sort, List<BOM_MATERIAL_SORT> sorts, string name)
        {
            Node node = new Node();
            node.NodeID = sort.SORT_ID;
            node.Text = sort.SORT_NAME;
            node.Icon = Icon.Folder;
            node.CustomAttributes.Add(new ConfigItem("SORT_ID", sort.SORT_ID, ParameterMode.Value));
            node.CustomAttributes.Add(new ConfigItem("SORT_NAME", sort.SORT_NAME, ParameterMode.Value));
            node.CustomAttributes.Add(new ConfigItem("SORT_DSCR", sort.SORT_DSCR, ParameterMode.Value));
            node.CustomAttributes.Add(new ConfigItem("SORT_CODE", sort.SORT_CODE, ParameterMode.Value));
            node.CustomAttributes.Add(new ConfigItem("sort_num", sort.sort_num, ParameterMode.Value));
            node.CustomAttributes.Add(new ConfigItem("SEQ_NO", sort.SEQ_NO.ToString(), ParameterMode.Value));
            node.CustomAttributes.Add(new ConfigItem("REMARK", sort.REMARK, ParameterMode.Value));
            // 分类的属性：ID:描述，逗号分隔
            node.CustomAttributes.Add(new ConfigItem("ATTRIS", string.Join(",", attris.Where(a => a.SORT_ID == sort.SORT_ID).Select(a => a.ATTRI_ID + ":" + a.ATTRI_DSCR)), ParameterMode.Value));
            // A row whose PARENT_ID equals its own SORT_ID is skipped, so it cannot recurse into
            // itself.
            foreach (BOM_MATERIAL_SORT child in sorts.Where(s => s.PARENT_ID == sort.SORT_ID && s.SORT_ID != sort.SORT_ID))
            {
                // The child subtree is built before the keep decision because a non-matching child
                // is still kept when a descendant matches. Filtering on "bolt" keeps "Fasteners"
                // if its child "Hex bolt" matches.
                Node c = ToNode(child, sorts, name);
                if (name == "" || Matches(child, name) || c.Children.Count > 0)
                {
                    if (name != "") node.Expanded = true;
                    node.Children.Add(c);
                }
            }
            // After filtering, a category whose children were all dropped becomes a leaf.
            node.Leaf = node.Children.Count == 0;
            return node;
        }

        private static bool Matches(BOM_MATERIAL_SORT sort, string name)
        {
            // A case-sensitive substring test. A null name or description counts as empty.
            return (sort.SORT_NAME ?? "").Contains(name) || (sort.SORT_DSCR ?? "").Contains(name);
        }
    }
}
