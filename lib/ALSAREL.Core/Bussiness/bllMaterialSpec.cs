/*
 * Keeps material specification rows in BOM_MATERIAL_SEPC, keyed by P_ID and listed per material in
 * SEQ_NO order. Saving inserts when the key is empty or not yet stored and updates otherwise.
 */
using System;
using System.Collections.Generic;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 物料规格业务类（BOM_MATERIAL_SEPC）
    /// </summary>
    public partial class bllMaterialSpec
    {
        public List<BOM_MATERIAL_SEPC> GetMaterialSpecList(string materialId)
        {
            return DbHelper.ToList<BOM_MATERIAL_SEPC>(DbHelper.Query("select * from BOM_MATERIAL_SEPC where MATERIAL_ID=@ID order by SEQ_NO", new { ID = materialId }));
        }

        public BOM_MATERIAL_SEPC GetMaterialSpec(string pId)
        {
            return DbHelper.First<BOM_MATERIAL_SEPC>(DbHelper.Query("select * from BOM_MATERIAL_SEPC where P_ID=@ID", new { ID = pId }));
        }

        /// <summary>
        /// 保存规格（无 P_ID 为新增），返回 P_ID，失败为 ""
        /// </summary>
        public string SaveMaterialSpec(BOM_MATERIAL_SEPC s)
        {
            int n;
            // A supplied P_ID that isn't found is inserted under that P_ID rather than updated, so
            // a caller may choose its own keys.
            if (string.IsNullOrEmpty(s.P_ID) || GetMaterialSpec(s.P_ID) == null)
            {
                // Only a missing key gets a dash-free Guid, and it is written back into s so the
                // caller can read the new key.
                if (string.IsNullOrEmpty(s.P_ID)) s.P_ID = Guid.NewGuid().ToString("N");
                n = DbHelper.Insert("BOM_MATERIAL_SEPC", s);
            }
            else
            {
                n = DbHelper.Update("BOM_MATERIAL_SEPC", s, "P_ID");
            }
            return n > 0 ? s.P_ID : "";
        }

        public void DeleteMaterialSpec(string pId)
        {
            DbHelper.Execute("delete from BOM_MATERIAL_SEPC where P_ID=@ID", new { ID = pId });
        }
    }
}
