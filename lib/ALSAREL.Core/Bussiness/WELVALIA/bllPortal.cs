/*
 * Stores each user's personal portal: one WELVALIA_PORTAL_CONFIG row per user, plus portlets in
 * WELVALIA_PORTAL. Portlets are tied to a config only through a shared USER_ID. Callers get the
 * config by user and then list its portlets by the config's P_ID, which is joined back on USER_ID.
 * The save methods choose insert or update from an operation-type string and return false instead
 * of throwing.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.WELVALIA
{
    /// <summary>
    /// 个人门户业务类：配置（WELVALIA_PORTAL_CONFIG，每用户一套）与栏目（WELVALIA_PORTAL，按 USER_ID 归属配置）
    /// </summary>
    public partial class bllPortal
    {
        /// <summary>
        /// 用户的门户配置；没有时为 null
        /// </summary>
        public WELVALIA_PORTAL_CONFIG GetPortalConfigByUser(string userId)
        {
            // DbHelper.First maps the first result row to the model.
            return DbHelper.First<WELVALIA_PORTAL_CONFIG>(DbHelper.Query("select * from WELVALIA_PORTAL_CONFIG where USER_ID=@USER_ID", new { USER_ID = userId }));
        }

        /// <summary>
        /// 配置下的栏目：P_ID、PORTAL_TITLE、HEIGHT、PORTAL_CONTENT、COLUMN_NO，按列、列内顺序
        /// </summary>
        public DataTable GetPortalConfigByID(string configId)
        {
            // Portlets are matched through the config's USER_ID, not a config id column, so every
            // portlet of that user comes back, sorted by column and then by position within the
            // column.
            return DbHelper.Query("select p.* from WELVALIA_PORTAL p join WELVALIA_PORTAL_CONFIG c on c.USER_ID=p.USER_ID where c.P_ID=@P_ID order by p.COLUMN_NO, p.SEQ_NO",
                new { P_ID = configId });
        }

        /// <summary>
        /// 保存门户配置
        /// </summary>
        /// <param name="operType">"0" 新增，"1" 修改</param>
        public bool SavePortalConfig(string operType, WELVALIA_PORTAL_CONFIG c)
        {
            try
            {
                // Only "0" inserts; any other value, such as "2", updates by P_ID. Success means
                // at least one row was affected, and any exception gives false.
                return (operType == "0" ? DbHelper.Insert("WELVALIA_PORTAL_CONFIG", c) : DbHelper.Update("WELVALIA_PORTAL_CONFIG", c, "P_ID")) > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 删除栏目
        /// </summary>
        public bool DeletePortal(string id)
        {
            // Returns false when no portlet has the id.
            return DbHelper.Execute("delete from WELVALIA_PORTAL where P_ID=@P_ID", new { P_ID = id }) > 0;
        }

        /// <summary>
        /// 按ID取栏目
        /// </summary>
        public WELVALIA_PORTAL GetPortalByID(string id)
        {
            return DbHelper.First<WELVALIA_PORTAL>(DbHelper.Query("select * from WELVALIA_PORTAL where P_ID=@P_ID", new { P_ID = id }));
        }

        /// <summary>
        /// 保存栏目
        /// </summary>
        /// <param name="operType">"0" 新增，否则修改</param>
        public bool SavePortal(WELVALIA_PORTAL p, string operType)
        {
            try
            {
                // Same rule as SavePortalConfig: only "0" inserts, and any exception gives false.
                return (operType == "0" ? DbHelper.Insert("WELVALIA_PORTAL", p) : DbHelper.Update("WELVALIA_PORTAL", p, "P_ID")) > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
