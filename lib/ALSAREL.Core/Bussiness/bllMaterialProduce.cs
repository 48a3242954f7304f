/*
 * Builds a flattened bill of materials and gives each line an Amount, the quantity needed per unit
 * of the root. Lines come from one of three sources: an order line's MMS_ORDER_BILL rows with
 * inventory figures, the standard BOM_MATERIAL_BILL structure expanded level by level, or a single
 * bill row and its descendants. A line's parent is the line whose P_ID equals its PARENT_ID, and
 * Amount multiplies MATERIAL_NUM down that chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 产品物料清单：订单行的料单（MMS_ORDER_BILL）展开并计算每件用量
    /// </summary>
    public partial class bllMaterialProduce
    {
        /// <summary>
        /// 展开后的料单（根行的 PARENT_ID、PARENT_MATERIAL_ID 为空）
        /// </summary>
        public List<BomMaterialBill> MaterialBillList { get; private set; }

        /// <param name="materialId">产品编号（料单的根物料）</param>
        /// <param name="showFlag">显示开关</param>
        /// <param name="orderLinePID">订单行ID</param>
        /// <param name="mode">"不计算"：Amount 取单位用量，不逐级相乘</param>
        public bllMaterialProduce(string materialId, bool showFlag, string orderLinePID, string mode)
        {
            // A null order line selects the standard structure, whose root line carries the
            // material id as its P_ID so that its direct children's PARENT_ID finds it.
            MaterialBillList = orderLinePID == null ? LoadStandard(materialId) : Load(orderLinePID);
            // ToDictionary throws on two lines with the same P_ID; lines with a null P_ID are left
            // out and so can never act as a parent.
            Dictionary<string, BomMaterialBill> byId = MaterialBillList.Where(x => x.P_ID != null).ToDictionary(x => x.P_ID);
            foreach (BomMaterialBill line in MaterialBillList)
            {
                // Example: a root (MATERIAL_NUM 1), a frame with MATERIAL_NUM 2 under it and a
                // bolt with MATERIAL_NUM 4 under the frame get Amount 1, 2 and 8; in the "不计算"
                // mode they keep 1, 2 and 4.
                line.Amount = mode == "不计算" ? line.MATERIAL_NUM : Amount(line, byId, 0);
            }
        }

        /// <param name="materialId">产品编号</param>
        /// <param name="showFlag">显示开关</param>
        /// <param name="orderLinePID">订单行ID：该订单行的料单，Amount 为每件产品的用量</param>
        public bllMaterialProduce(string materialId, bool showFlag, string orderLinePID)
            : this(materialId, showFlag, orderLinePID, null)
        {
        }

        /// <param name="billID">清单行ID：取该行及其各级下级，Amount 为每件该行物料的用量</param>
        public bllMaterialProduce(string billID, bool showFlag, bool calculate)
        {
            // Only the row's ORDER_ID is fetched here; the whole order's bill is then loaded and
            // narrowed to this row's subtree.
            string orderLinePID = Convert.ToString(DbHelper.Scalar("select ORDER_ID from MMS_ORDER_BILL where P_ID=@P_ID", new { P_ID = billID }));
            // Null PARENT_ID is mapped to "" so top rows share one key; indexing a lookup with a
            // missing key yields an empty sequence, which ends the recursion at leaf lines.
            ILookup<string, BomMaterialBill> children = Load(orderLinePID).ToLookup(x => x.PARENT_ID ?? "");
            MaterialBillList = new List<BomMaterialBill>();
            // If billID matches no loaded row, root is null and MaterialBillList stays empty.
            BomMaterialBill root = children.SelectMany(g => g).FirstOrDefault(x => x.P_ID == billID);
            if (root != null)
            {
                // The chosen row counts as one unit whatever its own MATERIAL_NUM is, so each
                // descendant's Amount is per one of this row.
                root.Amount = 1;
                AddWithChildren(root, children);
            }
        }

        /// <summary>
        /// Depth-first, so each line is directly followed by its whole subtree in MaterialBillList.
        /// </summary>
        private void AddWithChildren(BomMaterialBill line, ILookup<string, BomMaterialBill> children)
        {
            MaterialBillList.Add(line);
            foreach (BomMaterialBill child in children[line.P_ID])
            {
                // The parent's Amount is always set before its children are visited, so it can be
                // used here; for example, parent Amount 2 and child MATERIAL_NUM 3 give 6.
                child.Amount = child.MATERIAL_NUM * line.Amount;
                AddWithChildren(child, children);
            }
        }

        /// <summary>
        /// 料单确认用的清单（即 MaterialBillList）
        /// </summary>
        public IEnumerable<BomMaterialBill> GetProduceBillConfirm(object x = null)
        {
            // Returns the same list instance the property holds, not a copy.
            return MaterialBillList;
        }

        /// <summary>
        /// 订单行的清单行，带物料的库存量与已分配量
        /// </summary>
        private static List<BomMaterialBill> Load(string orderLinePID)
        {
            // Each bill row gets three correlated subqueries over WMS_INVENTORY for its material:
            // summed AMOUNT as INVENTORY_NUM, summed DISTRIBUTE_NUM, and average PRICE as
            // PRICE_NUM. A material with no inventory rows gets null in all three, and rows keep
            // SEQ_NO order.
            return DbHelper.ToList<BomMaterialBill>(DbHelper.Query("select b.*, (select sum(AMOUNT) from WMS_INVENTORY i where i.MATERIAL_ID=b.MATERIAL_ID) INVENTORY_NUM,"
                + " (select sum(DISTRIBUTE_NUM) from WMS_INVENTORY i where i.MATERIAL_ID=b.MATERIAL_ID) DISTRIBUTE_NUM,"
                + " (select avg(PRICE) from WMS_INVENTORY i where i.MATERIAL_ID=b.MATERIAL_ID) PRICE_NUM from MMS_ORDER_BILL b where b.ORDER_ID=@ORDER_ID order by b.SEQ_NO",
                new { ORDER_ID = orderLinePID }));
        }

        /// <summary>
        /// 物料的标准物料结构（BOM_MATERIAL_BILL，PARENT_ID 为上级物料ID），根行为该物料本身
        /// </summary>
        private static List<BomMaterialBill> LoadStandard(string materialId)
        {
            // The same select list is used for the root and every child, so all lines carry the
            // same material and section columns.
            string columns = "m.MATERIAL_NAME, m.SPEC_DSCR, m.TEXTURE_DSCR, m.UNIT, m.INSTOCK_FLAG, s.SECTION_ID SectionID, s.SECTION_NAME SectionName";
            // The section is the material's BOM_MATERIAL_SECTION row with DEFAULT_FLAG first and
            // then the lowest SEQ_NO, so a material with no default still gets its first section;
            // a material with no section at all gets null section columns.
            string section = " left join BOM_SECTION s on s.SECTION_ID=(select ms.SECTION_ID from BOM_MATERIAL_SECTION ms where ms.MATERIAL_ID=m.MATERIAL_ID order by ms.DEFAULT_FLAG desc, ms.SEQ_NO limit 1)";
            // The root is built from BOM_MATERIAL with P_ID set to the material id and a quantity
            // of 1; an unknown material gives an empty list, and the loop below never runs.
            List<BomMaterialBill> list = DbHelper.ToList<BomMaterialBill>(DbHelper.Query("select m.MATERIAL_ID P_ID, m.MATERIAL_ID, 1 MATERIAL_NUM, 1 ACTIVE_FLAG, " + columns
                + " from BOM_MATERIAL m" + section + " where m.MATERIAL_ID=@ID", new { ID = materialId }));
            // The list grows while it is being walked, which makes this a breadth-first expansion.
            // expanded makes sure each material's children are queried only once, so a material
            // reached a second time is listed again but its children are not added again.
            HashSet<string> expanded = new HashSet<string>();
            for (int i = 0; i < list.Count; i++)
            {
                if (!expanded.Add(list[i].MATERIAL_ID)) continue;
                // Only rows with ACTIVE_FLAG=1 are expanded, in SEQ_NO order; PARENT_MATERIAL_ID
                // is copied from PARENT_ID, which in this table is the parent's material id.
                foreach (BomMaterialBill child in DbHelper.ToList<BomMaterialBill>(DbHelper.Query("select b.P_ID, b.PARENT_ID, b.PARENT_ID PARENT_MATERIAL_ID, b.MATERIAL_ID, b.FIGURE_NUMBER, b.MATERIAL_NUM,"
                    + " b.ATTACHMENT_NUM, b.ACTIVE_FLAG, b.SEQ_NO, b.REMARK, " + columns + " from BOM_MATERIAL_BILL b join BOM_MATERIAL m on m.MATERIAL_ID=b.MATERIAL_ID" + section
                    + " where b.PARENT_ID=@ID and b.ACTIVE_FLAG=1 order by b.SEQ_NO", new { ID = list[i].MATERIAL_ID })))
                {
                    list.Add(child);
                }
            }
            return list;
        }

        /// <summary>
        /// 每件产品的用量：本行单位用量 × 各级上级的单位用量（根行为 1）
        /// </summary>
        private static double? Amount(BomMaterialBill line, Dictionary<string, BomMaterialBill> byId, int depth)
        {
            BomMaterialBill parent;
            // Walks up through byId. A root (empty PARENT_ID) ends the walk with 1, and a parent
            // missing from byId or a depth past 50 ends it with the line's own MATERIAL_NUM.
            // Example: bolt 4 under frame 2 under the root gives 4 × 2 × 1 = 8.
            if (string.IsNullOrEmpty(line.PARENT_ID) || depth > 50 || !byId.TryGetValue(line.PARENT_ID, out parent))
            {
                // A root line's own MATERIAL_NUM is never used here, so in calculated mode the
                // root's Amount is always 1.
                return string.IsNullOrEmpty(line.PARENT_ID) ? 1 : line.MATERIAL_NUM;
            }
            return line.MATERIAL_NUM * Amount(parent, byId, depth + 1);
        }
    }
}
