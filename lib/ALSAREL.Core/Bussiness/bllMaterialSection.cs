/*
 * Keeps sections, the links between sections and processes, and each material's set of sections.
 * Sections and links are saved by insert or update and return their key, or "" on failure. Deletes
 * remove link rows before the rows they point to. Processes are joined to links in memory through
 * bllMaterialProcess. A material's section set is replaced as a whole, and one of its rows can
 * then be flagged as the default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 工段业务类（BOM_SECTION）、工段与工序（BOM_SECTION_PROCESS）、物料的工段（BOM_MATERIAL_SECTION）
    /// </summary>
    public partial class bllMaterialSection
    {
        #region 工段

        public List<BOM_SECTION> GetMaterialSectionList()
        {
            return DbHelper.ToList<BOM_SECTION>(DbHelper.Query("select * from BOM_SECTION order by SECTION_ID"));
        }

        public BOM_SECTION GetMaterialSection(string sectionId)
        {
            return DbHelper.First<BOM_SECTION>(DbHelper.Query("select * from BOM_SECTION where SECTION_ID=@ID", new { ID = sectionId }));
        }

        /// <summary>
        /// 保存工段（存在则更新，否则新增），返回工段ID，失败为 ""
        /// </summary>
        public string SaveMaterialSection(BOM_SECTION s)
        {
            // An empty SECTION_ID can't be looked up or inserted, so "" is returned before any
            // query runs.
            if (string.IsNullOrEmpty(s.SECTION_ID)) return "";
            int n = GetMaterialSection(s.SECTION_ID) == null ? DbHelper.Insert("BOM_SECTION", s) : DbHelper.Update("BOM_SECTION", s, "SECTION_ID");
            return n > 0 ? s.SECTION_ID : "";
        }

        /// <summary>
        /// 删除工段及其工序关系
        /// </summary>
        public void DeleteMaterialSection(string sectionId)
        {
            // The process links go first so that no link is left naming a deleted section.
            DbHelper.Execute("delete from BOM_SECTION_PROCESS where SECTION_ID=@ID", new { ID = sectionId });
            DbHelper.Execute("delete from BOM_SECTION where SECTION_ID=@ID", new { ID = sectionId });
        }

        #endregion

        #region 工段与工序

        /// <summary>
        /// 全部工段工序关系，带出工序
        /// </summary>
        public List<BOM_SECTION_PROCESS> GetRelationSectionProcess()
        {
            // Every link is loaded at once, ordered by section and then SEQ_NO, and processes are
            // attached from one dictionary rather than with one query per link.
            List<BOM_SECTION_PROCESS> list = DbHelper.ToList<BOM_SECTION_PROCESS>(DbHelper.Query("select * from BOM_SECTION_PROCESS order by SECTION_ID, SEQ_NO"));
            // ToDictionary throws if two processes share a PROCESS_ID.
            Dictionary<string, BOM_PROCESS> processes = new bllMaterialProcess().GetMaterialProcessList().ToDictionary(p => p.PROCESS_ID);
            foreach (BOM_SECTION_PROCESS r in list)
            {
                BOM_PROCESS p;
                // A link whose process is missing, or whose PROCESS_ID is null, gets a stub
                // BOM_PROCESS carrying only that id, so BOM_PROCESS is never null for callers.
                r.BOM_PROCESS = processes.TryGetValue(r.PROCESS_ID ?? "", out p) ? p : new BOM_PROCESS { PROCESS_ID = r.PROCESS_ID };
            }
            return list;
        }

        public BOM_SECTION_PROCESS GetRelation(string pId)
        {
            return DbHelper.First<BOM_SECTION_PROCESS>(DbHelper.Query("select * from BOM_SECTION_PROCESS where P_ID=@ID", new { ID = pId }));
        }

        /// <summary>
        /// 保存关系（无 P_ID 为新增），返回 P_ID，失败为 ""
        /// </summary>
        public string SaveRelation(BOM_SECTION_PROCESS r)
        {
            int n;
            // No P_ID means a new row: a Guid in "N" format (32 hex digits, no dashes) is written
            // back into r before inserting, so the caller sees the new key.
            if (string.IsNullOrEmpty(r.P_ID))
            {
                r.P_ID = Guid.NewGuid().ToString("N");
                n = DbHelper.Insert("BOM_SECTION_PROCESS", r);
            }
            else
            {
                // With a P_ID the row is always updated, never inserted; if Update returns 0, ""
                // is returned.
                n = DbHelper.Update("BOM_SECTION_PROCESS", r, "P_ID");
            }
            return n > 0 ? r.P_ID : "";
        }

        public void DeleteRelation(string pId)
        {
            DbHelper.Execute("delete from BOM_SECTION_PROCESS where P_ID=@ID", new { ID = pId });
        }

        #endregion

        #region 物料的工段

        public List<BOM_MATERIAL_SECTION> GetRelationMaterialSection(string materialId)
        {
            return DbHelper.ToList<BOM_MATERIAL_SECTION>(DbHelper.Query("select * from BOM_MATERIAL_SECTION where MATERIAL_ID=@ID order by SEQ_NO", new { ID = materialId }));
        }

        /// <summary>
        /// 以 list 替换物料的工段（空表为清除），成功返回 1
        /// </summary>
        public int SaveRelationMaterialSection(List<BOM_MATERIAL_SECTION> list, string materialId)
        {
            // The section set is replaced by delete-then-insert, and an empty list simply clears
            // it. Insert results are not read, so 1 comes back whenever nothing throws.
            DbHelper.Execute("delete from BOM_MATERIAL_SECTION where MATERIAL_ID=@ID", new { ID = materialId });
            foreach (BOM_MATERIAL_SECTION s in list)
            {
                // Existing P_IDs are kept, so rows re-saved from GetRelationMaterialSection keep
                // their keys; MATERIAL_ID is overwritten so that every row belongs to this
                // material.
                if (string.IsNullOrEmpty(s.P_ID)) s.P_ID = Guid.NewGuid().ToString("N");
                s.MATERIAL_ID = materialId;
                DbHelper.Insert("BOM_MATERIAL_SECTION", s);
            }
            return 1;
        }

        /// <summary>
        /// 设物料的默认工段（该工段须已关联），返回更新的行数
        /// </summary>
        public int SaveRelationDefaultMaterialSection(string sectionId, string materialId)
        {
            // A single statement sets DEFAULT_FLAG to 1 on the chosen section and 0 on all the
            // others. The exists guard makes the statement change nothing and return 0 when the
            // section isn't linked, so the old default stays. The inner select is wrapped in
            // derived table t because MySQL won't let an update's subquery read the table being
            // updated directly.
            return DbHelper.Execute("update BOM_MATERIAL_SECTION set DEFAULT_FLAG=case when SECTION_ID=@SECTION then 1 else 0 end "
                + "where MATERIAL_ID=@ID and exists (select 1 from (select SECTION_ID from BOM_MATERIAL_SECTION where MATERIAL_ID=@ID and SECTION_ID=@SECTION) t)",
                new { SECTION = sectionId, ID = materialId });
        }

        #endregion
    }
}
