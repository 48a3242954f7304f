/*
 * Runs a caller-supplied batch of SQL statements for inspection details inside one MySQL
 * transaction, so either all of them take effect or none do.
 */
using System.Collections.Generic;
using ALSAREL.Component.Data;
using MySqlConnector;

namespace ALSAREL.Core.Bussiness.WIS
{
    /// <summary>
    /// 检验明细业务类（WIS_checkdetail）
    /// </summary>
    public class bllWIScheckdetail
    {
        /// <summary>
        /// 在一个事务中执行插入语句，全部成功返回 true
        /// </summary>
        public bool Insert(List<string> sqlStatements)
        {
            using (MySqlConnection conn = DbHelper.Open())
            using (MySqlTransaction tran = conn.BeginTransaction())
            {
                try
                {
                    // Statements run in list order. An empty list commits nothing and still
                    // returns true.
                    foreach (string sql in sqlStatements)
                        new MySqlCommand(DbHelper.Translate(sql), conn, tran).ExecuteNonQuery();
                    tran.Commit();
                    return true;
                }
                catch (MySqlException)
                {
                    // Only MySqlException is caught here and turned into false.
                    tran.Rollback();
                    return false;
                }
            }
        }
    }
}
