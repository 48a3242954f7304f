/*
 * Lists BOM versions and builds the Ext.Net material tree for one version. The version's root
 * material is looked up, its whole bill is fetched in one call, and ToNode nests the lines
 * recursively by PARENT_ID. A shared path set holds the materials on the current branch, so a
 * material that appears among its own ancestors is not expanded again.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;
using Ext.Net;

namespace ALSAREL.Core.Bussiness.BOM
{
    /// <summary>
    /// BOM 版本（BOM_VERSION：版本的根物料）及版本的物料树
    /// </summary>
    public partial class bllBom
    {
        /// <summary>
        /// BOM 版本（bomver_id、根物料、版本号），最新在前
        /// </summary>
        public DataTable GetBomVersion()
        {
            // Ties on creation date are broken by bomver_id, so rows from the same day keep a
            // fixed order.
            return DbHelper.Query("select v.bomver_id, v.MATERIAL_ID, m.MATERIAL_NAME, v.VERSION_NO, v.REMARK, date_format(v.CREATE_DATE,'%Y-%m-%d') as CREATE_DATE "
                + "from BOM_VERSION v left join BOM_MATERIAL m on m.MATERIAL_ID=v.MATERIAL_ID order by v.CREATE_DATE desc, v.bomver_id");
        }

        /// <summary>
        /// 版本的物料树：根物料及其各级子项（BOM_MATERIAL_BILL）
        /// </summary>
        public NodeCollection InitMaterialTreeByBomId(NodeCollection nodes, string bomVersionId)
        {
            if (nodes == null) nodes = new NodeCollection();
            nodes.Clear();
            // materialId is null when no version has this ID. The as string cast also yields null
            // if the column is not a string.
            object materialId = DbHelper.Scalar("select MATERIAL_ID from BOM_VERSION where bomver_id=@ID", new { ID = bomVersionId });
            List<BomMaterialBill> bill = new bllMaterialBill().GetMaterialBillListByMaterialIDAll(materialId as string);
            // The first line of the bill is taken as the root. An empty bill leaves the tree
            // empty.
            BomMaterialBill root = bill.FirstOrDefault();
            if (root != null) nodes.Add(ToNode(root, bill, new HashSet<string>()));
            return nodes;
        }

        private static Node ToNode(BomMaterialBill line, List<BomMaterialBill> bill, HashSet<string> path)
        {
            // The node ID joins P_ID and MATERIAL_ID with '#', so a material used under several
            // parents still gets distinct IDs. P_ID "B1" with material "M7" gives "B1#M7", and an
            // empty P_ID gives just "M7".
            Node node = new Node { NodeID = (line.P_ID == "" ? "" : line.P_ID + "#") + line.MATERIAL_ID, Text = line.MATERIAL_ID + "(" + line.MATERIAL_NAME + ")", Expanded = true };
            node.CustomAttributes.Add(new ConfigItem("MATERIAL_ID", line.MATERIAL_ID, ParameterMode.Value));
            node.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", line.MATERIAL_NAME, ParameterMode.Value));
            node.CustomAttributes.Add(new ConfigItem("MATERIAL_NUM", line.MATERIAL_NUM.ToString(), ParameterMode.Value));
            // The material is added before its children are visited and removed afterwards, so the
            // set holds only the current ancestors. A material may repeat on separate branches,
            // but a loop such as A under B under A stops at the second A.
            path.Add(line.MATERIAL_ID);
            foreach (BomMaterialBill child in bill.Where(x => x.PARENT_ID == line.MATERIAL_ID && !path.Contains(x.MATERIAL_ID)))
            {
                node.Children.Add(ToNode(child, bill, path));
            }
            path.Remove(line.MATERIAL_ID);
            node.Leaf = node.Children.Count == 0;
            // Leaves get the cog icon and assemblies the server-network icon.
            node.Icon = node.Leaf ? Icon.Cog : Icon.ServerNetwork;
            return node;
        }
    }
}
