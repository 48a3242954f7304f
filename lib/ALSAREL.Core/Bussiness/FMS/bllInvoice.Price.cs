/*
 * Builds a material's cost item tree, saves names edited on that tree, and records price estimates
 * for order lines in FMS_PARA_VALUE. Items form a tree through PARENT_ID, and top-level items
 * carry the material ID as their parent. SaveResult stores one estimate per order line
 * (ORDER_P_ID) and parameter (PARA_P_ID). An order line counts as estimated exactly when such rows
 * exist, and CancelEstimatePriceOrder deletes them to move the line back to the unestimated list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;
using Ext.Net;

namespace ALSAREL.Core.Bussiness.FMS
{
    /// <summary>
    /// 财务：成本项树、价格估算（FMS_PARA_VALUE 中 PARA_CODE 为空的行是估算结果）
    /// </summary>
    public partial class bllInvoice
    {
        /// <summary>
        /// 某来源的物料（3 自制：需要成本设置的产品）
        /// </summary>
        public DataTable GetMaterialByType(int type)
        {
            // The number is sent as its text, so 3 becomes '3'.
            return DbHelper.Query("select MATERIAL_ID, MATERIAL_CODE, MATERIAL_NAME, SPEC_DSCR, TEXTURE_DSCR, UNIT from BOM_MATERIAL where MATERIAL_RESOURCE=@type order by MATERIAL_ID",
                new { type = type.ToString() });
        }

        /// <summary>
        /// 物料的成本项树：根节点为物料，其下按 PARENT_ID 逐级挂成本项
        /// </summary>
        public void InitItemTree(NodeCollection root, string materialId)
        {
            // All items of the material are loaded once, and the tree is built in memory from that
            // list.
            List<FMS_PRICE_ITEM> items = DbHelper.ToList<FMS_PRICE_ITEM>(new bllCostCalculate().GetItemListByMaterialId(materialId));
            // When no material matches, the name is empty and the root text becomes the ID
            // followed by "()".
            string name = Convert.ToString(DbHelper.Scalar("select MATERIAL_NAME from BOM_MATERIAL where MATERIAL_ID=@materialId", new { materialId }));
            Node node = new Node { NodeID = materialId, Text = materialId + "(" + name + ")", Expanded = true };
            AddItemNodes(node, items, materialId);
            // The root collection is cleared, so it ends up holding exactly the one material node.
            root.Clear();
            root.Add(node);
        }

        private static void AddItemNodes(Node parent, List<FMS_PRICE_ITEM> items, string parentId)
        {
            // Each level scans the whole list for children of parentId. An item whose PARENT_ID
            // chain never reaches the material is not shown, and the PARENT_ID links must not form
            // a loop or the recursion never ends.
            foreach (FMS_PRICE_ITEM item in items.Where(x => x.PARENT_ID == parentId))
            {
                Node n = new Node { NodeID = item.ITEM_ID, Text = item.ITEM_NAME, Expanded = true };
                // ITEM_NAME, ITEM_ID and PARENT_ID are copied into node attributes so they travel
                // with the node.
                n.CustomAttributes.Add(new ConfigItem("ITEM_NAME", item.ITEM_NAME, ParameterMode.Value));
                n.CustomAttributes.Add(new ConfigItem("ITEM_ID", item.ITEM_ID, ParameterMode.Value));
                n.CustomAttributes.Add(new ConfigItem("PARENT_ID", item.PARENT_ID, ParameterMode.Value));
                AddItemNodes(n, items, item.ITEM_ID);
                // Set after the recursion, so a node is a leaf only when no item names it as
                // parent.
                n.Leaf = n.Children.Count == 0;
                parent.Children.Add(n);
            }
        }

        /// <summary>
        /// 保存树上编辑的成本项名称：已有的改名，新的挂到上级（成本项或物料）下
        /// </summary>
        public bool SaveNode(string itemId, string parentId, string field, string newValue)
        {
            // Only name edits are saved; any other field returns false.
            if (field != "ITEM_NAME") return false;
            // A known ITEM_ID means a rename.
            if (DbHelper.Scalar("select 1 from FMS_PRICE_ITEM where ITEM_ID=@itemId", new { itemId }) != null)
                return DbHelper.Execute("update FMS_PRICE_ITEM set ITEM_NAME=@newValue where ITEM_ID=@itemId", new { itemId, newValue }) > 0;
            // A new item takes its material from the parent item. When the parent is the material
            // node, no item matches, the result is null, and parentId itself is used. For example,
            // parent M1 (the root) gives MATERIAL_ID M1, and a parent item I5 that belongs to M1
            // also gives M1.
            string materialId = Convert.ToString(DbHelper.Scalar("select MATERIAL_ID from FMS_PRICE_ITEM where ITEM_ID=@parentId", new { parentId }) ?? parentId);
            return DbHelper.Execute("insert into FMS_PRICE_ITEM (ITEM_ID, ITEM_NAME, PARENT_ID, MATERIAL_ID, CREATE_DATE) values (@itemId, @newValue, @parentId, @materialId, now())",
                new { itemId, newValue, parentId, materialId }) > 0;
        }

        /// <summary>
        /// 物料的成本项及其参数
        /// </summary>
        /// <returns>ITEM_ID、ITEM_NAME、PARA_P_ID、PARA_TYPE、PARA_NAME、DATASOURCE</returns>
        public DataTable GetPriceItemParaByMaterial(string materialId)
        {
            // This is an inner join, so items without parameters are left out.
            return DbHelper.Query("select i.ITEM_ID, i.ITEM_NAME, p.P_ID PARA_P_ID, p.PARA_TYPE, p.PARA_NAME, p.DATASOURCE from FMS_PRICE_ITEM i "
                + "join FMS_PARA p on p.ITEM_ID=i.ITEM_ID where i.MATERIAL_ID=@materialId order by i.CREATE_DATE, p.CREATE_DATE", new { materialId });
        }

        /// <summary>
        /// 订单行（pid）已保存的估算值
        /// </summary>
        public List<FMS_PARA_VALUE> GetParaValue(string pid)
        {
            return DbHelper.ToList<FMS_PARA_VALUE>(DbHelper.Query("select * from FMS_PARA_VALUE where ORDER_P_ID=@pid and PARA_CODE is null", new { pid }));
        }

        /// <summary>
        /// 按顺序传入参数值执行存储过程，返回其最后的输出参数（outParam）的值
        /// </summary>
        public string ExecuteProcedure(string procName, string outParam, ArrayList paramNames, ArrayList paramValues)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            List<string> names = new List<string>();
            // Only the count of paramNames is used. Values are bound by position as @p0, @p1 and
            // so on, so paramValues needs at least as many entries.
            for (int i = 0; i < paramNames.Count; i++)
            {
                names.Add("@p" + i);
                values["p" + i] = paramValues[i];
            }
            // The output argument is written as @outParam, which is not among the bound values,
            // and is read back by the trailing select. For example, procName "calc", outParam "r"
            // and two values give "call calc(@p0,@p1,@r); select @r".
            names.Add("@" + outParam);
            return Convert.ToString(DbHelper.Scalar("call " + procName.Trim() + "(" + string.Join(",", names) + "); select @" + outParam, values));
        }

        /// <summary>
        /// 保存订单行的一个估算值（已有则更新）
        /// </summary>
        public void SaveResult(string pid, string orderId, string materialId, string materialName, string paraId, string paraValue)
        {
            object param = new { pid, orderId, materialId, materialName, paraId, paraValue };
            // There is one estimate row per order line and parameter. An existing row is
            // overwritten and gets a new CREATE_DATE; otherwise a row keyed by a
            // database-generated uuid() is added.
            if (DbHelper.Scalar("select 1 from FMS_PARA_VALUE where ORDER_P_ID=@pid and PARA_P_ID=@paraId and PARA_CODE is null", param) != null)
                DbHelper.Execute("update FMS_PARA_VALUE set PARA_VALUE=@paraValue, CREATE_DATE=now() where ORDER_P_ID=@pid and PARA_P_ID=@paraId and PARA_CODE is null", param);
            else
                DbHelper.Execute("insert into FMS_PARA_VALUE (P_ID, ORDER_P_ID, ORDER_ID, MATERIAL_ID, MATERIAL_NAME, PARA_P_ID, PARA_VALUE, CREATE_DATE) "
                    + "values (uuid(), @pid, @orderId, @materialId, @materialName, @paraId, @paraValue, now())", param);
        }

        /// <summary>
        /// 订单中某物料的估算结果
        /// </summary>
        /// <returns>ITEM_NAME、PARA_NAME、PARA_VALUE</returns>
        public DataTable GetCalculateResult(string orderId, string materialId)
        {
            // Covers every line of the order that has this material, ordered by item and then
            // parameter creation.
            return DbHelper.Query("select i.ITEM_NAME, p.PARA_NAME, v.PARA_VALUE from FMS_PARA_VALUE v join FMS_PARA p on p.P_ID=v.PARA_P_ID join FMS_PRICE_ITEM i on i.ITEM_ID=p.ITEM_ID "
                + "where v.ORDER_ID=@orderId and v.MATERIAL_ID=@materialId and v.PARA_CODE is null order by i.CREATE_DATE, p.CREATE_DATE", new { orderId, materialId });
        }

        /// <summary>
        /// 订单行（id）计算出的值（字段值、固定值参数）
        /// </summary>
        /// <returns>PARA_NAME、PARA_VALUE</returns>
        public DataTable GetCalculateResult(string id)
        {
            // Limited to estimate rows whose parameter has type '3' or '4'.
            return DbHelper.Query("select p.PARA_NAME, v.PARA_VALUE from FMS_PARA_VALUE v join FMS_PARA p on p.P_ID=v.PARA_P_ID "
                + "where v.ORDER_P_ID=@id and v.PARA_CODE is null and p.PARA_TYPE in ('3','4') order by p.CREATE_DATE", new { id });
        }

        /// <summary>
        /// The text ends with "and ", so callers must append a condition. date() drops the time, so
        /// both ends of the between are whole days and both are included.
        /// </summary>
        private const string EstimateOrderSql = "select d.P_ID, d.ORDER_ID, o.CUSTOMER, d.MATERIAL_ID, d.MATERIAL_NAME, d.MATERIAL_NUM, o.CREATE_DATE from MKM_ORDER_DETAIL d "
            + "join MKM_ORDER o on o.ORDER_ID=d.ORDER_ID where date(o.CREATE_DATE) between @start and @end and ";

        /// <summary>
        /// Correlated on d.P_ID: a line counts as estimated when at least one estimate row exists
        /// for it.
        /// </summary>
        private const string EstimatedSql = "exists (select 1 from FMS_PARA_VALUE v where v.ORDER_P_ID=d.P_ID and v.PARA_CODE is null)";

        /// <summary>
        /// 尚未估价的订单行，时间段按订单创建日期
        /// </summary>
        public DataTable GetNeedEstimatePriceOrderList(string start, string end)
        {
            // Prefixing "not " selects the lines that have no estimate row.
            return DbHelper.Query(EstimateOrderSql + "not " + EstimatedSql + " order by o.CREATE_DATE desc, d.ORDER_ID", new { start, end });
        }

        /// <summary>
        /// 已估价的订单行，时间段按订单创建日期
        /// </summary>
        public DataTable GetCompleteEstimatePriceOrderList(string start, string end)
        {
            return DbHelper.Query(EstimateOrderSql + EstimatedSql + " order by o.CREATE_DATE desc, d.ORDER_ID", new { start, end });
        }

        /// <summary>
        /// 撤销订单行的估价（删除估算结果）
        /// </summary>
        public bool CancelEstimatePriceOrder(string pid)
        {
            // Removing the rows makes the line match GetNeedEstimatePriceOrderList again; the
            // result is false when the line had no estimate rows.
            return DbHelper.Execute("delete from FMS_PARA_VALUE where ORDER_P_ID=@pid and PARA_CODE is null", new { pid }) > 0;
        }

        /// <summary>
        /// 某名称物料的规格
        /// </summary>
        public DataTable GetMaterialSpec(string type)
        {
            // Both empty and NULL specs are excluded, since NULL<>'' is never true.
            return DbHelper.Query("select distinct SPEC_DSCR from BOM_MATERIAL where MATERIAL_NAME=@type and SPEC_DSCR<>'' order by SPEC_DSCR", new { type });
        }

        /// <summary>
        /// 某名称物料的材质
        /// </summary>
        public DataTable GetMaterialTexture(string type)
        {
            // Empty and NULL textures are excluded in the same way.
            return DbHelper.Query("select distinct TEXTURE_DSCR from BOM_MATERIAL where MATERIAL_NAME=@type and TEXTURE_DSCR<>'' order by TEXTURE_DSCR", new { type });
        }
    }
}
