/*
 * Builds the print rows for dispatch orders. One shared column list joins each WIS_pg row to its
 * material's unit, and two methods filter that list, by a single order code or by a list of codes.
 */
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 派工单打印
    /// </summary>
    public partial class bllTaskDispatching
    {
        /// <summary>
        /// The constant ends with the FROM clause, so callers prepend only "select " and append a
        /// WHERE. The left join keeps orders whose material row is missing, with UNIT null.
        /// </summary>
        private const string PrintColumns = "g.pg_code, g.pplan_code, g.pg_material_id, g.pg_material_name, g.pplan_num1, g.pg_num, g.version, m.UNIT, g.process_code, g.process_name, "
            + "g.process_dscr, g.hour, g.hourunit, g.ischeck, g.isprepare, g.pg_username, g.pg_time, g.bg_username, g.pg_device_name, g.pg_typeid "
            + "from WIS_pg g left join BOM_MATERIAL m on m.MATERIAL_ID=g.pg_material_id";

        /// <summary>
        /// 一张工单的打印行
        /// </summary>
        public DataTable GetTaskPPlanInfo_2(string pg_code)
        {
            return DbHelper.Query("select " + PrintColumns + " where g.pg_code=@CODE", new { CODE = pg_code });
        }

        /// <summary>
        /// 多张工单的打印行（带引号的工单号列表 'a','b'）
        /// </summary>
        public DataTable GetTaskPPlanInfo_3(string pgCodesInList)
        {
            // Holds the parameters that InParameters produces for the quoted code list; the same
            // dictionary is then passed to Query.
            Dictionary<string, object> p = new Dictionary<string, object>();
            // Rows are ordered by order code, so several orders print in a stable sequence.
            return DbHelper.Query("select " + PrintColumns + " where g.pg_code in (" + DbHelper.InParameters(pgCodesInList, p) + ") order by g.pg_code", p);
        }
    }
}
