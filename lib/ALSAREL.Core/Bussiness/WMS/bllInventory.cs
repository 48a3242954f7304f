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
            string sql = "select i.MATERIAL_ID MATERIAL_CODE, i.MATERIAL_CODE 物品编号, i.MATERIAL_NAME 物品名称, i.SPEC_DSCR 规格, i.TEXTURE_DSCR 材质, "
                       + "i.AMOUNT 库存量, i.SAFE_AMOUNT 安全库存, w.WAREHOUSE_NAME 库房, ifnull(p.WAREHOUSE_NAME, w.WAREHOUSE_NAME) 大库房 "
                       + "from WMS_INVENTORY i left join WMS_WAREHOUSE w on w.WAREHOUSE_ID=i.WAREHOUSE_ID left join WMS_WAREHOUSE p on p.WAREHOUSE_ID=w.PARENT_ID where 1=1";
            if (Given(materialCode)) sql += " and i.MATERIAL_CODE like concat('%', @CODE, '%')";
            if (Given(materialName)) sql += " and i.MATERIAL_NAME like concat('%', @NAME, '%')";
            if (Given(textureDscr)) sql += " and i.TEXTURE_DSCR like concat('%', @TEXTURE, '%')";
            if (Given(specDscr)) sql += " and i.SPEC_DSCR like concat('%', @SPEC, '%')";
            if (Given(deptName)) sql += " and (w.DEPT_NAME=@DEPT or w.WAREHOUSE_NAME=@DEPT)";
            if (Given(warehouseName)) sql += " and (w.WAREHOUSE_NAME=@WAREHOUSE or p.WAREHOUSE_NAME=@WAREHOUSE)";
            if (Given(instockFlag)) sql += " and i.INSTOCK_FLAG=@INSTOCK";
            return DbHelper.Query(sql + " order by i.MATERIAL_CODE", new
            {
                CODE = materialCode, NAME = materialName, TEXTURE = textureDscr, SPEC = specDscr, DEPT = deptName, WAREHOUSE = warehouseName,
                INSTOCK = instockFlag == "是" || instockFlag == "1" ? 1 : 0
            });
        }

        /// <summary>
        /// 启用的仓库（Warehouse_name）
        /// </summary>
        public DataTable Getwhouse()
        {
            return DbHelper.Query("select WAREHOUSE_NAME Warehouse_name from WMS_WAREHOUSE where ENABLE=0 order by WAREHOUSE_NAME");
        }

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
            return DbHelper.First<ALSAREL.Core.Model.WMS_INVENTORY>(DbHelper.Query("select MATERIAL_ID, max(MATERIAL_NAME) as MATERIAL_NAME, max(SPEC_DSCR) as SPEC_DSCR, "
                + "sum(AMOUNT) as INVENTORY_NUM, sum(DISTRIBUTE_NUM) as DISTRIBUTE_NUM from WMS_INVENTORY where MATERIAL_ID=@ID group by MATERIAL_ID", new { ID = materialId }));
        }
    }
}
