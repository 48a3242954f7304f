/*
 * Keeps BOM_PROCESS rows keyed by PROCESS_ID: it lists, looks up, saves and deletes them. Saving
 * looks the id up first to choose between insert and update and returns the id or "" on failure.
 * Deleting removes the section links before the process itself.
 */
using System;
using System.Collections.Generic;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 工序业务类（BOM_PROCESS）
    /// </summary>
    public partial class bllMaterialProcess
    {
        public List<BOM_PROCESS> GetMaterialProcessList()
        {
            return DbHelper.ToList<BOM_PROCESS>(DbHelper.Query("select * from BOM_PROCESS order by PROCESS_ID"));
        }

        public BOM_PROCESS GetMaterialProcess(string processId)
        {
            return DbHelper.First<BOM_PROCESS>(DbHelper.Query("select * from BOM_PROCESS where PROCESS_ID=@ID", new { ID = processId }));
        }

        /// <summary>
        /// 保存工序（存在则更新，否则新增），返回工序ID，失败为 ""
        /// </summary>
        public string SaveMaterialProcess(BOM_PROCESS p)
        {
            // A process without an id can be neither looked up nor inserted, so the "" failure
            // value comes back before any query runs.
            if (string.IsNullOrEmpty(p.PROCESS_ID)) return "";
            // Update matches on PROCESS_ID, so this method can never change a process's id; it can
            // only write the other columns.
            int n = GetMaterialProcess(p.PROCESS_ID) == null ? DbHelper.Insert("BOM_PROCESS", p) : DbHelper.Update("BOM_PROCESS", p, "PROCESS_ID");
            return n > 0 ? p.PROCESS_ID : "";
        }

        /// <summary>
        /// 删除工序及其与工段的关系
        /// </summary>
        public void DeleteMaterialProcess(string processId)
        {
            // The BOM_SECTION_PROCESS links go first so that no section is left pointing at a
            // process that no longer exists.
            DbHelper.Execute("delete from BOM_SECTION_PROCESS where PROCESS_ID=@ID", new { ID = processId });
            DbHelper.Execute("delete from BOM_PROCESS where PROCESS_ID=@ID", new { ID = processId });
        }
    }
}
