/*
 * Builds filtered stock and movement reports on WMS_INVENTORY, WMS_STORAGE and WMS_OUTBOUND, using
 * Chinese column aliases that callers read by name. Each optional filter is appended only when
 * Given accepts it, and every value travels as a parameter. The private Filter helper produces the
 * shared code, name, texture and spec conditions. A second partial block adds per-material
 * lookups.
 */
using System.Data;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness.WMS
{
    /// <summary>
    /// 库存业务类（WMS_INVENTORY、WMS_WAREHOUSE）
    /// </summary>
    public partial class bllInventory
    {
        /// <summary>
        /// 当前库存。条件为空或“全部”时不筛选；部门条件为仓库所属部门或仓库名；在库标志“是”/“1”为在库，其他为不在库
        /// </summary>
        /// <returns>MATERIAL_CODE、物品编号、物品名称、规格、材质、库存量、安全库存、库房、大库房</returns>
        public DataTable GetINVENTORY_numN(string materialCode, string materialName, string textureDscr, string specDscr, string deptName, string instockFlag, string warehouseName)
        {
            // The alias MATERIAL_CODE carries MATERIAL_ID and 物品编号 carries MATERIAL_CODE. 大库房 is
            // the parent warehouse's name, or the warehouse's own name when it has no parent.
            string sql = "select i.MATERIAL_ID MATERIAL_CODE, i.MATERIAL_CODE 物品编号, i.MATERIAL_NAME 物品名称, i.SPEC_DSCR 规格, i.TEXTURE_DSCR 材质, "
                       + "i.AMOUNT 库存量, i.SAFE_AMOUNT 安全库存, w.WAREHOUSE_NAME 库房, ifnull(p.WAREHOUSE_NAME, w.WAREHOUSE_NAME) 大库房 "
                       + "from WMS_INVENTORY i left join WMS_WAREHOUSE w on w.WAREHOUSE_ID=i.WAREHOUSE_ID left join WMS_WAREHOUSE p on p.WAREHOUSE_ID=w.PARENT_ID where 1=1";
            // Text filters match substrings through like with % on both sides.
            if (Given(materialCode)) sql += " and i.MATERIAL_CODE like concat('%', @CODE, '%')";
            if (Given(materialName)) sql += " and i.MATERIAL_NAME like concat('%', @NAME, '%')";
            if (Given(textureDscr)) sql += " and i.TEXTURE_DSCR like concat('%', @TEXTURE, '%')";
            if (Given(specDscr)) sql += " and i.SPEC_DSCR like concat('%', @SPEC, '%')";
            // deptName matches either the warehouse's department or its name.
            if (Given(deptName)) sql += " and (w.DEPT_NAME=@DEPT or w.WAREHOUSE_NAME=@DEPT)";
            // warehouseName matches the warehouse itself or its parent, so naming a main warehouse
            // returns stock in all of its sub-warehouses.
            if (Given(warehouseName)) sql += " and (w.WAREHOUSE_NAME=@WAREHOUSE or p.WAREHOUSE_NAME=@WAREHOUSE)";
            if (Given(instockFlag)) sql += " and i.INSTOCK_FLAG=@INSTOCK";
            // Any given flag other than 是 or 1 becomes 0, so 否 filters to rows not in stock.
            return DbHelper.Query(sql + " order by i.MATERIAL_CODE", new
            {
                CODE = materialCode, NAME = materialName, TEXTURE = textureDscr, SPEC = specDscr, DEPT = deptName, WAREHOUSE = warehouseName,
                INSTOCK = instockFlag == "是" || instockFlag == "1" ? 1 : 0
            });
        }

        /// <summary>
        /// 入库数量：时间段内的入库明细。条件为空时不筛选
        /// </summary>
        /// <returns>物品编号、物品名称、规格、材质、入库数量、入库类型、单位、入库时间、操作人</returns>
        public DataTable GetINVENTORY_innum(string materialCode, string materialName, string textureDscr, string specDscr, string start, string end)
        {
            // rktype 1 to 3 map to 采购, 生产 and 物料退库, and anything else maps to 其他入库. The operator
            // is the name from the user table, falling back to create_user_name. start and end are
            // both required and are compared with an inclusive between.
            string sql = "select s.MATERIAL_ID 物品编号, s.MATERIAL_NAME 物品名称, m.SPEC_DSCR 规格, m.TEXTURE_DSCR 材质, s.STORAGE_NUM 入库数量, "
                       + "case r.rktype when 1 then '采购入库' when 2 then '生产入库' when 3 then '物料退库' else '其他入库' end 入库类型, m.UNIT 单位, "
                       + "s.STORAGE_DATE 入库时间, ifnull(u.USER_NAME, s.create_user_name) 操作人 from WMS_STORAGE s left join wms_rkstorage r on r.rk_id=s.rk_id "
                       + "left join BOM_MATERIAL m on m.MATERIAL_ID=s.MATERIAL_ID left join WELVALIA_USERINFO u on u.USER_ID=s.STORAGE_USER "
                       + "where s.STORAGE_DATE between @START and @END";
            // Filter gets MATERIAL_ID as the code column here, so the code filter matches the
            // material id.
            return DbHelper.Query(sql + Filter(" and s.MATERIAL_ID", " and s.MATERIAL_NAME", materialCode, materialName, textureDscr, specDscr) + " order by s.STORAGE_DATE",
                new { CODE = materialCode, NAME = materialName, TEXTURE = textureDscr, SPEC = specDscr, START = start, END = end });
        }

        /// <summary>
        /// 出库数量：时间段内的出库明细。条件为空时不筛选
        /// </summary>
        /// <returns>物品编号、物品名称、规格、材质、出库数量、出库类型、单位、出库时间、操作人</returns>
        public DataTable GetINVENTORY_outnum(string materialCode, string materialName, string textureDscr, string specDscr, string start, string end)
        {
            string sql = "select o.MATERIAL_ID 物品编号, o.MATERIAL_NAME 物品名称, m.SPEC_DSCR 规格, m.TEXTURE_DSCR 材质, o.OUTBOUND_NUM 出库数量, "
                       + "case c.cktype when 1 then '领料出库' when 2 then '产品出库' else '其他出库' end 出库类型, m.UNIT 单位, "
                       + "o.OUTBOUND_DATE 出库时间, ifnull(u.USER_NAME, o.create_user_name) 操作人 from WMS_OUTBOUND o left join wms_ckstorage c on c.ck_id=o.ck_id "
                       + "left join BOM_MATERIAL m on m.MATERIAL_ID=o.MATERIAL_ID left join WELVALIA_USERINFO u on u.USER_ID=o.OUTBOUND_USER "
                       + "where o.OUTBOUND_DATE between @START and @END";
            return DbHelper.Query(sql + Filter(" and o.MATERIAL_ID", " and o.MATERIAL_NAME", materialCode, materialName, textureDscr, specDscr) + " order by o.OUTBOUND_DATE",
                new { CODE = materialCode, NAME = materialName, TEXTURE = textureDscr, SPEC = specDscr, START = start, END = end });
        }

        /// <summary>
        /// 库存量：按物料合计，仓库为名称（“全部”不筛选）
        /// </summary>
        /// <returns>物品编号、物品名称、规格、材质、库存量、单位</returns>
        public DataTable GetINVENTORY_num(string materialCode, string materialName, string textureDscr, string specDscr, string warehouseName)
        {
            // Returns one row per MATERIAL_CODE with stock summed across warehouses; max picks a
            // single value for each of the other columns.
            string sql = "select i.MATERIAL_CODE 物品编号, max(i.MATERIAL_NAME) 物品名称, max(i.SPEC_DSCR) 规格, max(i.TEXTURE_DSCR) 材质, sum(i.AMOUNT) 库存量, max(m.UNIT) 单位 "
                       + "from WMS_INVENTORY i left join WMS_WAREHOUSE w on w.WAREHOUSE_ID=i.WAREHOUSE_ID left join BOM_MATERIAL m on m.MATERIAL_ID=i.MATERIAL_ID where 1=1";
            // Filter writes its texture and spec conditions against alias m, and Replace moves
            // them onto the inventory row's own columns.
            sql += Filter(" and i.MATERIAL_CODE", " and i.MATERIAL_NAME", materialCode, materialName, textureDscr, specDscr).Replace("m.", "i.");
            if (Given(warehouseName)) sql += " and w.WAREHOUSE_NAME=@WAREHOUSE";
            return DbHelper.Query(sql + " group by i.MATERIAL_CODE order by i.MATERIAL_CODE",
                new { CODE = materialCode, NAME = materialName, TEXTURE = textureDscr, SPEC = specDscr, WAREHOUSE = warehouseName });
        }

        /// <summary>
        /// Returns the concatenated conditions, or an empty string when nothing is given. Each
        /// condition starts with " and ", so the column arguments must include it. Texture and spec
        /// always refer to alias m.
        /// </summary>
        private static string Filter(string codeColumn, string nameColumn, string materialCode, string materialName, string textureDscr, string specDscr)
        {
            string sql = "";
            if (Given(materialCode)) sql += codeColumn + " like concat('%', @CODE, '%')";
            if (Given(materialName)) sql += nameColumn + " like concat('%', @NAME, '%')";
            if (Given(textureDscr)) sql += " and m.TEXTURE_DSCR like concat('%', @TEXTURE, '%')";
            if (Given(specDscr)) sql += " and m.SPEC_DSCR like concat('%', @SPEC, '%')";
            return sql;
        }

        /// <summary>
        /// 启用的仓库（Warehouse_name）
        /// </summary>
        public DataTable Getwhouse()
        {
            // ENABLE=0 is the value treated as enabled here.
            return DbHelper.Query("select WAREHOUSE_NAME Warehouse_name from WMS_WAREHOUSE where ENABLE=0 order by WAREHOUSE_NAME");
        }

        /// <summary>
        /// null, blank and the literal 全部 all mean no filter.
        /// </summary>
        private static bool Given(string value)
        {
            return !string.IsNullOrWhiteSpace(value) && value != "全部";
        }
    }
}

namespace ALSAREL.Core.Bussiness.WMS
{
    public partial class bllInventory
    {
        /// <summary>
        /// 物料的库存（各库存行合计），没有时为 null
        /// </summary>
        public ALSAREL.Core.Model.WMS_INVENTORY FindByMaterial_id(string materialId)
        {
            // Grouping by MATERIAL_ID yields at most one row, summed over all warehouses, with the
            // sums mapped onto INVENTORY_NUM and DISTRIBUTE_NUM.
            return DbHelper.First<ALSAREL.Core.Model.WMS_INVENTORY>(DbHelper.Query("select MATERIAL_ID, max(MATERIAL_NAME) as MATERIAL_NAME, max(SPEC_DSCR) as SPEC_DSCR, "
                + "sum(AMOUNT) as INVENTORY_NUM, sum(DISTRIBUTE_NUM) as DISTRIBUTE_NUM from WMS_INVENTORY where MATERIAL_ID=@ID group by MATERIAL_ID", new { ID = materialId }));
        }

        /// <summary>
        /// 物料的在库数量（列 0，整数）
        /// </summary>
        public DataTable GetMaterialInfoByMaterialID(string materialId)
        {
            // With no group by, the aggregate always returns exactly one row, and the value is 0
            // when the material has no stock.
            return DbHelper.Query("select cast(ifnull(sum(AMOUNT),0) as signed) as INVENTORY_NUM from WMS_INVENTORY where MATERIAL_ID=@ID", new { ID = materialId });
        }
    }
}
