/*
 * Manages material categories as a tree under root category 100000, which the full list hides.
 * Saving fills a missing sort_num from the parent's number plus a two-digit sibling counter, then
 * inserts or updates by SORT_ID. Deleting removes the category's attributes before the category
 * itself.
 */
using System;
using System.Collections.Generic;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 物料分类业务类（BOM_MATERIAL_SORT，根分类 100000）
    /// </summary>
    public partial class bllMaterialSort
    {
        /// <summary>
        /// 取分类，不存在时为 null
        /// </summary>
        public BOM_MATERIAL_SORT GetMaterialSort(string sortId)
        {
            return DbHelper.First<BOM_MATERIAL_SORT>(DbHelper.Query("select * from BOM_MATERIAL_SORT where SORT_ID=@ID", new { ID = sortId }));
        }

        /// <summary>
        /// 全部分类（根分类除外）
        /// </summary>
        public List<BOM_MATERIAL_SORT> GetMaterialSortList()
        {
            return DbHelper.ToList<BOM_MATERIAL_SORT>(DbHelper.Query("select * from BOM_MATERIAL_SORT where SORT_ID<>'100000' order by SEQ_NO, SORT_ID"));
        }

        /// <summary>
        /// 直接子分类
        /// </summary>
        public List<BOM_MATERIAL_SORT> getSonSort(string sortId)
        {
            return DbHelper.ToList<BOM_MATERIAL_SORT>(DbHelper.Query("select * from BOM_MATERIAL_SORT where PARENT_ID=@ID order by SEQ_NO", new { ID = sortId }));
        }

        /// <summary>
        /// 保存分类（存在则更新，否则新增）；返回分类编号 sort_num，失败为 ""
        /// </summary>
        public string SaveMaterialSort(BOM_MATERIAL_SORT s)
        {
            // Without a SORT_ID nothing is saved and "" is returned.
            if (string.IsNullOrEmpty(s.SORT_ID)) return "";
            if (string.IsNullOrEmpty(s.sort_num))
            {
                // 分类编号：上级编号 + 两位同级序号（根下为两位）
                BOM_MATERIAL_SORT parent = GetMaterialSort(s.PARENT_ID);
                // Counts the parent's existing children, so the new category gets that count plus
                // 1.
                object n = DbHelper.Scalar("select count(*) from BOM_MATERIAL_SORT where PARENT_ID=@ID", new { ID = s.PARENT_ID });
                // Example: a parent with sort_num "0102" and two children gives "010203"; directly
                // under the root, or with an unknown parent, the prefix is empty and the result is
                // "03". Past 99 the "00" format grows to three digits.
                s.sort_num = (parent == null || parent.SORT_ID == "100000" ? "" : parent.sort_num) + (Convert.ToInt32(n) + 1).ToString("00");
            }
            int r = GetMaterialSort(s.SORT_ID) == null ? DbHelper.Insert("BOM_MATERIAL_SORT", s) : DbHelper.Update("BOM_MATERIAL_SORT", s, "SORT_ID");
            return r > 0 ? s.sort_num : "";
        }

        /// <summary>
        /// 删除分类及其属性
        /// </summary>
        public void DeleteMaterialSort(string sortId)
        {
            // BOM_SORT_ATTRI rows go first so that none point at a category that no longer exists.
            DbHelper.Execute("delete from BOM_SORT_ATTRI where SORT_ID=@ID", new { ID = sortId });
            DbHelper.Execute("delete from BOM_MATERIAL_SORT where SORT_ID=@ID", new { ID = sortId });
        }
    }
}
