/*
 * Converts SqlParameter arrays into the dictionary form that DbHelper.Query takes, so the same SQL
 * runs on MariaDB.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace ALSAREL.Component.Data
{
    /// <summary>
    /// 以 SqlParameter 传参的查询，在本库（MariaDB）上执行
    /// </summary>
    public static class DBSqlServerODPHelper
    {
        public static DataTable ExecuteDataTable(string sql, SqlParameter[] parameters)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            // The leading @ is dropped because DbHelper adds it back. A null array means no
            // parameters, and a repeated name keeps the last value.
            foreach (SqlParameter p in parameters ?? new SqlParameter[0]) param[p.ParameterName.TrimStart('@')] = p.Value;
            return DbHelper.Query(sql, param);
        }
    }
}
