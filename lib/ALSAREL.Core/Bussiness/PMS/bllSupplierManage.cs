/*
 * Reads and maintains supplier records and the materials each supplier provides, and reports which
 * material sorts a supplier covers. There are two save paths. InsertSupplierOneData and
 * UpdateSupplierOneData also rewrite the supplier's material list through SaveMaterials. The
 * ...New variants write only the supplier row, whose PRDCT_SORT carries the supplied sorts.
 * Material rows are tied to the supplier by SUPPLIER_ID, so deleting a supplier removes them
 * before the supplier row.
 */
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.PMS
{
    /// <summary>
    /// 供应商（PMS_SUPPLIER）、供应物料（PMS_SUPPLIER_MATERIAL）与供应品类（物料分类 BOM_MATERIAL_SORT）
    /// </summary>
    public class bllSupplierManage
    {
        /// <summary>
        /// 全部供应商
        /// </summary>
        public DataSet GetSupplierInfo()
        {
            return DbHelper.QuerySet("select SUPPLIER_ID, SUPPLIER_NAME, SHORT_NAME, SUPPLIER_EN, ADDRESS, TELPHONE, FAX, MAIL, SUPPLIER_CONTACTOR, COUNTRY, "
                + "RESPONSIBLE_PERSON, PRDCT_SORT from PMS_SUPPLIER order by SUPPLIER_ID");
        }

        /// <summary>
        /// 编码对应的供应商（有行即编码已存在）
        /// </summary>
        public DataSet getSupplierName(string supplierId)
        {
            return DbHelper.QuerySet("select SUPPLIER_ID, SUPPLIER_NAME from PMS_SUPPLIER where SUPPLIER_ID=@SUPPLIER_ID", new { SUPPLIER_ID = supplierId });
        }

        /// <summary>
        /// 编码未被使用时返回 true
        /// </summary>
        public bool CheckSupplierId(string supplierId)
        {
            // A supplier ID is free only when the lookup returns no rows; any matching row makes
            // this false.
            return getSupplierName(supplierId).Tables[0].Rows.Count == 0;
        }

        /// <summary>
        /// 新增供应商及其供应物料
        /// </summary>
        public bool InsertSupplierOneData(PMS_SUPPLIER supplier, List<PMS_SUPPLIER_MATERIAL> materials)
        {
            // The supplier row goes in first, then its material list; the method returns true
            // whenever no exception is thrown, whatever Insert returns.
            DbHelper.Insert("PMS_SUPPLIER", supplier);
            SaveMaterials(supplier.SUPPLIER_ID, materials);
            return true;
        }

        /// <summary>
        /// 修改供应商，供应物料以传入的为准
        /// </summary>
        public bool UpdateSupplierOneData(PMS_SUPPLIER supplier, List<PMS_SUPPLIER_MATERIAL> materials)
        {
            // A zero result is taken to mean no supplier matched SUPPLIER_ID; the material list is
            // then left unchanged and false is returned.
            if (DbHelper.Update("PMS_SUPPLIER", supplier, "SUPPLIER_ID") == 0)
            {
                return false;
            }
            SaveMaterials(supplier.SUPPLIER_ID, materials);
            return true;
        }

        private static void SaveMaterials(string supplierId, List<PMS_SUPPLIER_MATERIAL> materials)
        {
            // Replace-all: every existing material row for the supplier is deleted and the given
            // list is inserted, so an empty list leaves the supplier with no materials. Rows are
            // inserted as passed; their own SUPPLIER_ID is not set here from supplierId.
            DbHelper.Execute("delete from PMS_SUPPLIER_MATERIAL where SUPPLIER_ID=@SUPPLIER_ID", new { SUPPLIER_ID = supplierId });
            foreach (PMS_SUPPLIER_MATERIAL m in materials)
            {
                DbHelper.Insert("PMS_SUPPLIER_MATERIAL", m);
            }
        }

        /// <summary>
        /// 新增供应商（含供应品类）
        /// </summary>
        public bool InsertSupplierOneDataNew(PMS_SUPPLIER supplier)
        {
            return DbHelper.Insert("PMS_SUPPLIER", supplier) > 0;
        }

        /// <summary>
        /// 修改供应商（含供应品类）
        /// </summary>
        public bool UpdateSupplierOneDataNew(PMS_SUPPLIER supplier)
        {
            return DbHelper.Update("PMS_SUPPLIER", supplier, "SUPPLIER_ID") > 0;
        }

        /// <summary>
        /// 删除供应商及其供应物料
        /// </summary>
        public bool DeleteSupplier(string supplierId)
        {
            // Material rows go first; the result reflects only the supplier delete, so an unknown
            // ID returns false.
            DbHelper.Execute("delete from PMS_SUPPLIER_MATERIAL where SUPPLIER_ID=@SUPPLIER_ID", new { SUPPLIER_ID = supplierId });
            return DbHelper.Execute("delete from PMS_SUPPLIER where SUPPLIER_ID=@SUPPLIER_ID", new { SUPPLIER_ID = supplierId }) > 0;
        }

        /// <summary>
        /// 供应商的供应物料
        /// </summary>
        public DataSet GetSupplierPrdctInfo(string supplierId)
        {
            return DbHelper.QuerySet("select P_ID, MATERIAL_ID, MATERIAL_NAME, SPEC_DSCR, TEXTURE_DSCR, MIN_BUY, PRICE, CURRENCY from PMS_SUPPLIER_MATERIAL "
                + "where SUPPLIER_ID=@SUPPLIER_ID order by MATERIAL_ID", new { SUPPLIER_ID = supplierId });
        }

        /// <summary>
        /// 全部物料分类（根节点除外），SORT_SELECT 为该供应商是否供应（"true"/"false"）
        /// </summary>
        public DataSet InitSupplierPrdctSort(string supplierId)
        {
            // PRDCT_SORT holds sort IDs wrapped in square brackets. For a value "[101][205]", sort
            // 101 matches '%[101]%' and gets 'true', while sort 10 does not match because "[10]"
            // is not in the text. Sorts with a null or empty PARENT_ID are excluded, and a
            // supplierId with no supplier row yields 'false' for every sort.
            return DbHelper.QuerySet("select p.SORT_ID, p.SORT_NAME, case when s.SUPPLIER_ID is null then 'false' else 'true' end SORT_SELECT from BOM_MATERIAL_SORT p "
                + "left join PMS_SUPPLIER s on s.SUPPLIER_ID=@SUPPLIER_ID and s.PRDCT_SORT like concat('%[', p.SORT_ID, ']%') where ifnull(p.PARENT_ID,'')<>'' order by p.SORT_ID",
                new { SUPPLIER_ID = supplierId });
        }
    }
}
