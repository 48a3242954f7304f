/*
 * Reads and writes material master data for the BOM screens: material rows, per-name options,
 * units, classification trees and per-material stock. Most list queries append a where clause to
 * the shared ListColumns text, which already contains the from clause and joins. Classified lists
 * expand a classification into all of its descendants with a recursive query, and Page then
 * filters and pages the rows in memory. Saving checks whether the ID exists first, and
 * UpdateMaterialN is a second step that writes nullable columns back. The import helpers map
 * descriptions to codes, and UpdateStock keeps one inventory row per material.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;
using Ext.Net;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 物料业务类（BOM_MATERIAL、BOM_MATERIAL_ATTRI、计量单位、物料库存）
    /// </summary>
    public partial class bllMaterial
    {
        /// <summary>
        /// 物料列表的列（a 为物料表）
        /// </summary>
        private const string ListColumns = "a.MATERIAL_ID, a.MATERIAL_CODE, a.MATERIAL_NAME, a.MATERIAL_DSCR, a.SPEC_DSCR, a.TEXTURE_DSCR, a.UNIT, "
            + "a.MATERIAL_RESOURCE_DSCR, a.MATERIAL_TYPE_DSCR, a.MATERIAL_SORT, s.SORT_NAME as MATERIAL_SORT_DSCR, a.MATERIAL_STATUS_DSCR, "
            + "case when a.INSTOCK_FLAG=1 then '在库' else '不在库' end as INSTOCK_DSCR, a.MATERIAL_LENGTH, a.SEQ_NO, a.ABILITY_NUM, "
            + "a.Warehouse_id, w.WAREHOUSE_NAME as Warehouse_name, a.Inventory_min, a.Inventory_max, a.SYNC_STATUS, a.REMARK, "
            + "a.CREATE_USER, date_format(a.CREATE_DATE,'%Y-%m-%d %H:%i') as CREATE_DATE "
            + "from BOM_MATERIAL a left join BOM_MATERIAL_SORT s on s.SORT_ID=a.MATERIAL_SORT "
            + "left join WMS_WAREHOUSE w on w.WAREHOUSE_ID=cast(a.Warehouse_id as char)";

        #region 物料

        /// <summary>
        /// 取物料，不存在时为 null
        /// </summary>
        public BOM_MATERIAL GetMaterial(string materialId)
        {
            // Returns null when no row has this ID, and SaveMaterial, ExistDeviceNos and
            // UpdateStock rely on that to test whether a material exists.
            return DbHelper.First<BOM_MATERIAL>(DbHelper.Query("select * from BOM_MATERIAL where MATERIAL_ID=@ID", new { ID = materialId }));
        }

        /// <summary>
        /// 取物料及其默认仓库（列表，调用方取第一项）
        /// </summary>
        public List<BomMaterialWithWarehouse> GetMaterialByID(string materialId)
        {
            // ListColumns ends with its from clause and joins, so only the where clause is
            // appended here; the left joins keep materials that have no classification or
            // warehouse.
            return DbHelper.ToList<BomMaterialWithWarehouse>(DbHelper.Query("select " + ListColumns + " where a.MATERIAL_ID=@ID", new { ID = materialId }));
        }

        /// <summary>
        /// 按物料编号、物料ID、物料名称查询（空的条件不筛选）
        /// </summary>
        public object GetMaterial(string no, string id, string name)
        {
            // An empty parameter turns its condition off, so each filter applies only when it was
            // given; code and name are substring matches, while ID must match exactly.
            string sql = "select " + ListColumns + " where (@NO='' or a.MATERIAL_CODE like concat('%',@NO,'%')) "
                + "and (@ID='' or a.MATERIAL_ID=@ID) and (@NAME='' or a.MATERIAL_NAME like concat('%',@NAME,'%')) order by a.MATERIAL_ID";
            // Null arguments become "", so passing null also skips that filter; passing nothing at
            // all lists every material ordered by ID.
            return DbHelper.Query(sql, new { NO = no ?? "", ID = id ?? "", NAME = name ?? "" });
        }

        /// <summary>
        /// 该名称的第一个物料，没有时为 null
        /// </summary>
        public BOM_MATERIAL GetMaterialByMaterialName(string name)
        {
            // Since the list is ordered by MATERIAL_ID, this returns the variant with the lowest
            // ID.
            return GetMaterialByMaterialNameAll(name).FirstOrDefault();
        }

        /// <summary>
        /// 该名称的全部物料（各规格、材质的变体）
        /// </summary>
        public List<BOM_MATERIAL> GetMaterialByMaterialNameAll(string name)
        {
            return DbHelper.ToList<BOM_MATERIAL>(DbHelper.Query("select * from BOM_MATERIAL where MATERIAL_NAME=@NAME order by MATERIAL_ID", new { NAME = name }));
        }

        /// <summary>
        /// 全部物料
        /// </summary>
        public List<BOM_MATERIAL> GetMaterialList()
        {
            return DbHelper.ToList<BOM_MATERIAL>(DbHelper.Query("select * from BOM_MATERIAL order by MATERIAL_ID"));
        }

        /// <summary>
        /// 前 count 个物料（物料选择控件）
        /// </summary>
        public List<BOM_MATERIAL> GetMaterialList(int count)
        {
            // An empty filter makes the where clause true for every row, so this returns the first
            // count materials by ID.
            return GetMaterialList("", count);
        }

        /// <summary>
        /// ID 或名称包含 filter 的前 count 个物料（物料选择控件）
        /// </summary>
        public List<BOM_MATERIAL> GetMaterialList(string filter, int count)
        {
            // The columns are lowercased but the filter is used as passed, so a match depends on
            // the caller sending a lower-case filter; for example "ab" matches the ID "AB-01" but
            // "AB" does not.
            return DbHelper.ToList<BOM_MATERIAL>(DbHelper.Query("select * from BOM_MATERIAL where @F='' or lower(MATERIAL_ID) like concat('%',@F,'%') "
                + "or lower(MATERIAL_NAME) like concat('%',@F,'%') order by MATERIAL_ID limit @COUNT", new { F = filter, COUNT = count }));
        }

        /// <summary>
        /// 物料及其库存（拆分规划）
        /// </summary>
        public List<WMS_INVENTORY> GetMaterialListWithStock()
        {
            // The inner join drops materials that have no WMS_INVENTORY row, and AMOUNT is aliased
            // to INVENTORY_NUM to fit the WMS_INVENTORY model.
            return DbHelper.ToList<WMS_INVENTORY>(DbHelper.Query("select m.MATERIAL_ID, m.MATERIAL_NAME, m.SPEC_DSCR, m.MATERIAL_LENGTH, "
                + "i.AMOUNT as INVENTORY_NUM, i.REMARK from BOM_MATERIAL m join WMS_INVENTORY i on i.MATERIAL_ID=m.MATERIAL_ID order by m.MATERIAL_ID"));
        }

        /// <summary>
        /// 新增物料（选项生成的物料），返回物料ID
        /// </summary>
        public string AddMaterialForAttri(BOM_MATERIAL m)
        {
            // No ID is generated here, so the caller must fill MATERIAL_ID before the insert; the
            // insert's row count is not checked.
            DbHelper.Insert("BOM_MATERIAL", m);
            return m.MATERIAL_ID;
        }

        /// <summary>
        /// 保存物料：存在则更新，否则新增；返回物料ID，失败为 ""
        /// </summary>
        public string SaveMaterial(BOM_MATERIAL m)
        {
            // Without an ID there is nothing to look up or key an update on, so the method returns
            // "" and touches no rows.
            if (string.IsNullOrEmpty(m.MATERIAL_ID)) return "";
            // Whether to insert or update depends on the existence check; a row added between the
            // check and the insert makes the insert run against an existing ID.
            int n = GetMaterial(m.MATERIAL_ID) == null ? DbHelper.Insert("BOM_MATERIAL", m) : DbHelper.Update("BOM_MATERIAL", m, "MATERIAL_ID");
            return n > 0 ? m.MATERIAL_ID : "";
        }

        /// <summary>
        /// 更新物料，返回物料ID，失败为 ""
        /// </summary>
        public string UpdateMaterial(BOM_MATERIAL m)
        {
            // An update that affects no row returns "", which means the ID was not found.
            return DbHelper.Update("BOM_MATERIAL", m, "MATERIAL_ID") > 0 ? m.MATERIAL_ID : "";
        }

        /// <summary>
        /// 物料更新后：清空的可空字段（分类、单位、长度、序号、产能）也写回
        /// </summary>
        public void UpdateMaterialN(BOM_MATERIAL m)
        {
            // Sets these five columns to exactly the object's values, nulls included, so a field
            // cleared on the form is also cleared in the table.
            DbHelper.Execute("update BOM_MATERIAL set MATERIAL_SORT=@MATERIAL_SORT, UNIT=@UNIT, MATERIAL_LENGTH=@MATERIAL_LENGTH, SEQ_NO=@SEQ_NO, "
                + "ABILITY_NUM=@ABILITY_NUM where MATERIAL_ID=@MATERIAL_ID", new { m.MATERIAL_SORT, m.UNIT, m.MATERIAL_LENGTH, m.SEQ_NO, m.ABILITY_NUM, m.MATERIAL_ID });
        }

        /// <summary>
        /// 删除物料
        /// </summary>
        public void DeleteMaterial(string materialId)
        {
            // Deletes only the BOM_MATERIAL row; options, structure lines and inventory are not
            // touched here.
            DbHelper.Execute("delete from BOM_MATERIAL where MATERIAL_ID=@ID", new { ID = materialId });
        }

        #endregion

        #region 按分类查询

        /// <summary>
        /// 分类下的物料（子分类的物料一并列出）
        /// </summary>
        private string SortCondition
        {
            get
            {
                // The recursive query starts at @SORT and adds children whose PARENT_ID is already
                // in the set; union drops duplicates, so a sort is only added once. Example: sort
                // 1 with children 2 and 3, and 3 with child 4, yields {1,2,3,4}. The text begins
                // and ends with a space so it can sit between "where" and the rest of the query.
                return " a.MATERIAL_SORT in (with recursive t as (select SORT_ID from BOM_MATERIAL_SORT where SORT_ID=@SORT "
                    + "union select c.SORT_ID from BOM_MATERIAL_SORT c join t on c.PARENT_ID=t.SORT_ID) select SORT_ID from t) ";
            }
        }

        /// <summary>
        /// 未分类的物料（导出）
        /// </summary>
        public DataTable GetMaterialBySort_1()
        {
            // A MATERIAL_SORT that is null, empty or '100000' all count as unclassified here and
            // in GetMaterialBySort_1N.
            return DbHelper.Query("select " + ListColumns + " where ifnull(a.MATERIAL_SORT,'')='' or a.MATERIAL_SORT='100000' order by a.MATERIAL_ID");
        }

        /// <summary>
        /// 分类的物料（导出）
        /// </summary>
        public DataTable GetMaterialBySort_2(string sortId)
        {
            // Needs the SORT parameter because SortCondition refers to @SORT.
            return DbHelper.Query("select " + ListColumns + " where" + SortCondition + "order by a.MATERIAL_ID", new { SORT = sortId });
        }

        /// <summary>
        /// 分类的物料
        /// </summary>
        public object GetMaterialBySort(string sortId)
        {
            return GetMaterialBySort_2(sortId);
        }

        /// <summary>
        /// 未分类的物料，分页；whereSql 为以 " and " 开头的条件（物料表别名 a）
        /// </summary>
        public object GetMaterialBySort_1N(string whereSql, GpnlModel paging, ref int total)
        {
            // whereSql is appended to the SQL text as is, so it must begin with " and " and refer
            // to the material table as a.
            return Page(" (ifnull(a.MATERIAL_SORT,'')='' or a.MATERIAL_SORT='100000') " + whereSql, null, paging, ref total);
        }

        /// <summary>
        /// 分类（含子分类）的物料，分页
        /// </summary>
        public object GetMaterialBySortN(string whereSql, string sortId, GpnlModel paging, ref int total, string extra)
        {
            // whereSql and extra are both pasted into the SQL text after the classification
            // condition, so each must begin with " and " or be empty.
            return Page(SortCondition + whereSql + extra, sortId, paging, ref total);
        }

        /// <summary>
        /// 分页查询：表头筛选按列名模糊匹配（只接受列表中的列名）
        /// </summary>
        private DataTable Page(string where, string sortId, GpnlModel paging, ref int total)
        {
            // SORT is always passed, even when null; the unclassified query does not use it.
            Dictionary<string, object> p = new Dictionary<string, object> { { "SORT", sortId } };
            // All matching rows are loaded first, and header filtering and paging then run in
            // memory on that result.
            DataTable dt = DbHelper.Query("select " + ListColumns + " where" + where + " order by a.MATERIAL_ID", p);
            IEnumerable<DataRow> rows = dt.Rows.Cast<DataRow>();
            if (paging != null && paging.FILTERS != null)
            {
                // A filter is used only if its key names a column of the result and its value is
                // not empty, so unknown column names never reach the SQL.
                foreach (KeyValuePair<string, string> f in paging.FILTERS.Where(x => dt.Columns.Contains(x.Key) && !string.IsNullOrEmpty(x.Value)))
                {
                    // Each filter narrows the rows left by the one before, with a case-insensitive
                    // substring match on the cell text; ToList evaluates the step right away.
                    rows = rows.Where(r => r[f.Key].ToString().IndexOf(f.Value, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
                }
            }
            List<DataRow> list = rows.ToList();
            // total counts the rows after filtering but before paging, so the grid can show how
            // many pages exist.
            total = list.Count;
            // Example: 45 filtered rows with START 20 and LIMIT 20 keeps rows 21 to 40 and total
            // stays 45; a LIMIT of 0 or less returns every row.
            if (paging != null && paging.LIMIT > 0) list = list.Skip(paging.START).Take(paging.LIMIT).ToList();
            // Clone copies only the columns, and ImportRow copies each kept row into the new
            // table.
            DataTable result = dt.Clone();
            foreach (DataRow r in list) result.ImportRow(r);
            return result;
        }

        /// <summary>
        /// 按名称筛选的分类树（名称包含 name 的分类及其上级）
        /// </summary>
        public NodeCollection InitDevProcessTree(NodeCollection root, string name)
        {
            // Hands the work to InitDevTree of bllMaterialList and returns what it returns.
            return new ALSAREL.Core.Bussiness.BOM.bllMaterialList().InitDevTree(root, name);
        }

        /// <summary>
        /// 全部分类
        /// </summary>
        public List<BOM_MATERIAL_SORT> GetMateID()
        {
            return DbHelper.ToList<BOM_MATERIAL_SORT>(DbHelper.Query("select * from BOM_MATERIAL_SORT order by SEQ_NO, SORT_ID"));
        }

        #endregion

        #region 导入

        /// <summary>
        /// 计量单位
        /// </summary>
        public List<WELVALIA_UNIT> GetUnit()
        {
            // Lists units by SEQ_NO, then by UNIT_NAME.
            return DbHelper.ToList<WELVALIA_UNIT>(DbHelper.Query("select * from WELVALIA_UNIT order by SEQ_NO, UNIT_NAME"));
        }

        /// <summary>
        /// 物料来源：描述 -> 编码
        /// </summary>
        public Dictionary<string, string> material_resource
        {
            // Each read builds a new dictionary, so changing the returned one has no effect on
            // later reads; import maps a description such as "外协" to the code "2".
            get { return new Dictionary<string, string> { { "采购", "1" }, { "外协", "2" }, { "自制", "3" } }; }
        }

        /// <summary>
        /// 物料状态：描述 -> 编码
        /// </summary>
        public Dictionary<string, string> material_status
        {
            get { return new Dictionary<string, string> { { "启用", "1" }, { "停用", "0" } }; }
        }

        /// <summary>
        /// 物料类型：描述 -> 编码
        /// </summary>
        public Dictionary<string, string> material_type
        {
            get { return new Dictionary<string, string> { { "原材料", "1" }, { "半成品", "2" }, { "成品", "3" } }; }
        }

        /// <summary>
        /// 导入模板的列（按顺序）：列名 -> 标题
        /// </summary>
        public Dictionary<string, string> Materialimpot
        {
            get
            {
                // Keys are column names that match the ListColumns aliases, such as
                // MATERIAL_SORT_DSCR and Warehouse_name; values are the headings shown in the
                // template.
                return new Dictionary<string, string>
                {
                    { "MATERIAL_ID", "物料ID" }, { "MATERIAL_NAME", "物料名称" }, { "MATERIAL_DSCR", "物料描述" }, { "TEXTURE_DSCR", "材质" },
                    { "SPEC_DSCR", "规格" }, { "UNIT", "单位" }, { "MATERIAL_RESOURCE_DSCR", "物料来源" }, { "MATERIAL_TYPE_DSCR", "物料类型" },
                    { "MATERIAL_SORT_DSCR", "物料分类" }, { "MATERIAL_STATUS_DSCR", "物料状态" }, { "Warehouse_name", "仓库" },
                    { "Inventory_min", "最低库存" }, { "Inventory_max", "最高库存" }, { "INSTOCK_FLAG", "是否在库" }, { "SEQ_NO", "排序号" },
                    { "ABILITY_NUM", "产能" }, { "REMARK", "备注" }
                };
            }
        }

        /// <summary>
        /// 已存在的物料ID
        /// </summary>
        public List<string> ExistDeviceNos(List<string> materialIds)
        {
            // Runs one query per ID and returns the IDs that already have a material row, in input
            // order.
            return materialIds.Where(id => GetMaterial(id) != null).ToList();
        }

        /// <summary>
        /// 批量新增物料（一个事务），返回行数，失败为 -1
        /// </summary>
        public int ImportDevices(List<BOM_MATERIAL> list)
        {
            try
            {
                // Inserts one at a time and adds up the affected row counts.
                return list.Sum(m => DbHelper.Insert("BOM_MATERIAL", m));
            }
            catch (Exception)
            {
                // If any insert throws, every ID in the list is deleted, which removes the rows
                // inserted before the failure; -1 tells the caller the import failed.
                foreach (BOM_MATERIAL m in list) DeleteMaterial(m.MATERIAL_ID);
                return -1;
            }
        }

        #endregion

        #region 选项（BOM_MATERIAL_ATTRI）

        /// <summary>
        /// 该物料名称的选项
        /// </summary>
        public List<BOM_MATERIAL_ATTRI> GetAttriByMaterialName(string materialName)
        {
            // Options are grouped by ATTRI_TAG and ordered by SEQ_NO within each group.
            return DbHelper.ToList<BOM_MATERIAL_ATTRI>(DbHelper.Query("select * from BOM_MATERIAL_ATTRI where MATERIAL_NAME=@NAME order by ATTRI_TAG, SEQ_NO",
                new { NAME = materialName }));
        }

        public int AddAttri(BOM_MATERIAL_ATTRI a)
        {
            // Returns the insert's row count.
            return DbHelper.Insert("BOM_MATERIAL_ATTRI", a);
        }

        public void DeleteAttri(string attriId)
        {
            DbHelper.Execute("delete from BOM_MATERIAL_ATTRI where ATTRI_ID=@ID", new { ID = attriId });
        }

        public void DeleteAttriByMaterialName(string materialName)
        {
            // Removes every option for this material name in a single statement.
            DbHelper.Execute("delete from BOM_MATERIAL_ATTRI where MATERIAL_NAME=@NAME", new { NAME = materialName });
        }

        /// <summary>
        /// 保存修改的选项
        /// </summary>
        public int UpdateMaterial(BOM_MATERIAL_ATTRI attri)
        {
            // Overloads UpdateMaterial by parameter type: this one updates an option keyed on
            // ATTRI_ID and returns the affected row count, not an ID.
            return DbHelper.Update("BOM_MATERIAL_ATTRI", attri, "ATTRI_ID");
        }

        #endregion

        #region 库存

        /// <summary>
        /// 设置物料的库存数量和备注（没有库存行时新增）
        /// </summary>
        public void UpdateStock(string materialId, double num, string remark)
        {
            // Tries an update first; the insert below runs only when the update reports zero
            // affected rows.
            if (DbHelper.Execute("update WMS_INVENTORY set AMOUNT=@NUM, REMARK=@REMARK where MATERIAL_ID=@ID", new { NUM = num, REMARK = remark, ID = materialId }) == 0)
            {
                // When the material is missing, code, name, spec, texture and warehouse are
                // inserted as null, but the stock row is still created.
                BOM_MATERIAL m = GetMaterial(materialId);
                // The new row's P_ID is a GUID in "N" format, 32 hex digits with no hyphens.
                DbHelper.Execute("insert into WMS_INVENTORY (P_ID, MATERIAL_ID, MATERIAL_CODE, MATERIAL_NAME, SPEC_DSCR, TEXTURE_DSCR, WAREHOUSE_ID, AMOUNT, REMARK) "
                    + "values (@P_ID, @ID, @CODE, @NAME, @SPEC, @TEXTURE, @WH, @NUM, @REMARK)", new
                    {
                        P_ID = Guid.NewGuid().ToString("N"), ID = materialId, CODE = m == null ? null : m.MATERIAL_CODE, NAME = m == null ? null : m.MATERIAL_NAME,
                        SPEC = m == null ? null : m.SPEC_DSCR, TEXTURE = m == null ? null : m.TEXTURE_DSCR, WH = m == null ? null : m.Warehouse_id.ToString(), NUM = num, REMARK = remark
                    });
            }
        }

        public WMS_INVENTORY GetMaterialInventory(string materialId)
        {
            // Aliases AMOUNT to INVENTORY_NUM, the same shape as GetMaterialListWithStock; returns
            // null when the material has no stock row.
            return DbHelper.First<WMS_INVENTORY>(DbHelper.Query("select MATERIAL_ID, MATERIAL_NAME, SPEC_DSCR, AMOUNT as INVENTORY_NUM, REMARK from WMS_INVENTORY where MATERIAL_ID=@ID",
                new { ID = materialId }));
        }

        public void DeleteMaterialInventory(string materialId)
        {
            // Removes every inventory row for the material.
            DbHelper.Execute("delete from WMS_INVENTORY where MATERIAL_ID=@ID", new { ID = materialId });
        }

        #endregion
    }
}
