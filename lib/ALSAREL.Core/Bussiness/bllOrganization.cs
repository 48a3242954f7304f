/*
 * Read-only department lookups that return raw tables of ID and name.
 */
using System.Data;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 部门查询（WELVALIA_ORGANIZATION）
    /// </summary>
    public partial class bllOrganization
    {
        /// <summary>
        /// 一级部门（ORGANIZATION_ID、ORGANIZATION_NAME）
        /// </summary>
        public DataTable GetOrganizition_1()
        {
            // Top-level departments are those whose parent is the tree root 100000; disabled ones
            // are left out.
            return DbHelper.Query("select ORGANIZATION_ID, ORGANIZATION_NAME from WELVALIA_ORGANIZATION where PARENT_ID='100000' and ENABLE=1 order by SEQ");
        }

        /// <summary>
        /// 按名称取部门
        /// </summary>
        public DataTable GetByName(string deptName)
        {
            // Exact name match. Several rows come back if names repeat, and disabled departments
            // are included.
            return DbHelper.Query("select ORGANIZATION_ID, ORGANIZATION_NAME from WELVALIA_ORGANIZATION where ORGANIZATION_NAME=@NAME", new { NAME = deptName });
        }
    }
}
