/*
 * Runs all database work against MariaDB through MySqlConnector. Every call opens its own
 * connection from ConnectionString and builds a command via Command. Command first rewrites the
 * SQL with Translate, then binds parameters read from a dictionary or from an object's properties,
 * and everything is disposed before returning. Insert and Update build their SQL from an entity's
 * settable, non-empty properties. ToList, ToEntity and First map result rows back onto objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Reflection;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace ALSAREL.Component.Data
{
    /// <summary>
    /// 数据访问：MariaDB。连接串取 Web.config 的 ConnectionString；
    /// 参数以匿名对象或字典传入（@名称），页面传入的 T-SQL 片段由 Translate 转换。
    /// </summary>
    public static class DbHelper
    {
        /// <summary>
        /// Cached after the first read; the setter replaces it for all later connections.
        /// </summary>
        private static string connectionString;

        public static string ConnectionString
        {
            get
            {
                // When neither the config entry nor the ALSAREL_DB environment variable exists,
                // the field stays null and the lookup is repeated on the next access.
                if (connectionString == null)
                {
                    ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings["ConnectionString"];
                    connectionString = cs != null ? cs.ConnectionString : Environment.GetEnvironmentVariable("ALSAREL_DB");
                }
                return connectionString;
            }
            set { connectionString = value; }
        }

        /// <summary>
        /// Returns an open connection that the caller owns and must dispose.
        /// </summary>
        public static MySqlConnection Open()
        {
            MySqlConnection conn = new MySqlConnection(ConnectionString);
            conn.Open();
            return conn;
        }

        private static MySqlCommand Command(MySqlConnection conn, string sql, object param)
        {
            // Translate runs before binding, so parameter names in the rewritten SQL must still be
            // written as @Name.
            MySqlCommand cmd = new MySqlCommand(Translate(sql), conn);
            foreach (KeyValuePair<string, object> p in Parameters(param))
                cmd.Parameters.AddWithValue("@" + p.Key, p.Value ?? DBNull.Value);
            return cmd;
        }

        private static IEnumerable<KeyValuePair<string, object>> Parameters(object param)
        {
            if (param == null) yield break;
            IDictionary dict = param as IDictionary;
            if (dict != null)
            {
                foreach (DictionaryEntry e in dict) yield return new KeyValuePair<string, object>(e.Key.ToString(), e.Value);
                yield break;
            }
            foreach (PropertyInfo pi in param.GetType().GetProperties())
                yield return new KeyValuePair<string, object>(pi.Name, pi.GetValue(param, null));
        }

        /// <summary>查询，返回 DataTable（只取列名与类型，不带表的约束：调用方可改值、补空行）</summary>
        public static DataTable Query(string sql, object param = null)
        {
            using (MySqlConnection conn = Open())
            using (MySqlCommand cmd = Command(conn, sql, param))
            using (MySqlDataAdapter adapter = new MySqlDataAdapter(cmd))
            {
                DataTable dt = new DataTable();
                // Fill reads all rows before the connection is disposed, so the table stays usable
                // after return.
                adapter.Fill(dt);
                return dt;
            }
        }

        /// <summary>查询，返回只含一张表的 DataSet（调用方读 Tables[0]）</summary>
        public static DataSet QuerySet(string sql, object param = null)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(Query(sql, param));
            return ds;
        }

        /// <summary>执行，返回影响行数</summary>
        public static int Execute(string sql, object param = null)
        {
            using (MySqlConnection conn = Open())
            using (MySqlCommand cmd = Command(conn, sql, param))
                return cmd.ExecuteNonQuery();
        }

        /// <summary>返回首行首列</summary>
        public static object Scalar(string sql, object param = null)
        {
            using (MySqlConnection conn = Open())
            using (MySqlCommand cmd = Command(conn, sql, param))
            {
                object o = cmd.ExecuteScalar();
                // A NULL first cell and an empty result both come back as null.
                return o == DBNull.Value ? null : o;
            }
        }

        /// <summary>按实体的非空属性插入一行（只读属性不是列）</summary>
        public static int Insert(string table, object entity)
        {
            List<string> cols = new List<string>();
            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach (PropertyInfo pi in entity.GetType().GetProperties())
            {
                // Read-only properties count as null here, so they never become columns.
                object v = pi.CanWrite ? pi.GetValue(entity, null) : null;
                // A default DateTime (MinValue) is treated as unset, but other value types such as
                // an int 0 or false are still written. Example: { ID = 5, NAME = null } produces
                // insert into T (ID) values (@ID).
                if (v == null || (v is DateTime && (DateTime)v == DateTime.MinValue)) continue;
                cols.Add(pi.Name);
                values[pi.Name] = v;
            }
            string sql = "insert into " + table + " (" + string.Join(",", cols) + ") values (@" + string.Join(",@", cols) + ")";
            return Execute(sql, values);
        }

        /// <summary>按主键更新实体的非空属性</summary>
        public static int Update(string table, object entity, string key)
        {
            List<string> sets = new List<string>();
            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach (PropertyInfo pi in entity.GetType().GetProperties())
            {
                object v = pi.CanWrite ? pi.GetValue(entity, null) : null;
                if (v == null || (v is DateTime && (DateTime)v == DateTime.MinValue)) continue;
                values[pi.Name] = v;
                // The key property is bound as a parameter for the where clause but kept out of
                // the set list. For example, key ID on { ID = 5, NAME = "a" } gives update T set
                // NAME=@NAME where ID=@ID.
                if (pi.Name != key) sets.Add(pi.Name + "=@" + pi.Name);
            }
            return Execute("update " + table + " set " + string.Join(",", sets) + " where " + key + "=@" + key, values);
        }

        /// <summary>DataTable 转实体列表（列名与属性名不分大小写对应）</summary>
        public static List<T> ToList<T>(DataTable dt) where T : new()
        {
            List<T> list = new List<T>();
            foreach (DataRow row in dt.Rows) list.Add(ToEntity<T>(row));
            return list;
        }

        public static T ToEntity<T>(DataRow row) where T : new()
        {
            T t = new T();
            // Properties with no matching column, a DBNull cell, or no setter keep the value the
            // parameterless constructor gave them.
            foreach (PropertyInfo pi in typeof(T).GetProperties())
            {
                if (!row.Table.Columns.Contains(pi.Name) || row[pi.Name] == DBNull.Value || !pi.CanWrite) continue;
                // Nullable properties convert to their underlying type, and enums are built from
                // the stored number via Enum.ToObject. Other values go through Convert.ChangeType,
                // which throws when the cell cannot convert.
                Type type = Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType;
                pi.SetValue(t, type.IsEnum ? Enum.ToObject(type, row[pi.Name]) : Convert.ChangeType(row[pi.Name], type), null);
            }
            return t;
        }

        public static T First<T>(DataTable dt) where T : new()
        {
            // For a class type, an empty table gives null.
            return dt.Rows.Count == 0 ? default(T) : ToEntity<T>(dt.Rows[0]);
        }

        /// <summary>
        /// 页面拼好的带引号列表 'a','b' 拆为参数 @CODE0,@CODE1 加入 p，返回 in (…) 中的参数名列表
        /// </summary>
        public static string InParameters(string quotedList, Dictionary<string, object> p)
        {
            // Each piece is trimmed, stripped of its outer quotes, and has doubled quotes undone.
            // For example, 'a', 'b''c' sets CODE0=a and CODE1=b'c and returns @CODE0,@CODE1.
            // Existing entries in p with those names are overwritten.
            string[] values = quotedList.Split(',');
            for (int i = 0; i < values.Length; i++) p["CODE" + i] = values[i].Trim().Trim('\'').Replace("''", "'");
            return "@CODE" + string.Join(",@CODE", System.Linq.Enumerable.Range(0, values.Length));
        }

        /// <summary>
        /// 页面传入的 SQL Server 写法转为 MariaDB 写法（只转换调用方实际使用的形式）。
        /// </summary>
        public static string Translate(string sql)
        {
            // The order matters: getdate() becomes now() before the convert patterns run. So
            // convert(varchar(19), getdate(), 120) ends as date_format(now(),'%Y-%m-%d %H:%i:%s').
            sql = Regex.Replace(sql, @"\bdbo\.", "", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bgetdate\(\)", "now()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bisnull\(", "ifnull(", RegexOptions.IgnoreCase);
            // The captured expression may hold one level of parentheses, such as a function call.
            // Style 23 maps to a date only; for example, convert(varchar(10), ADD_DATE, 23)
            // becomes date_format(ADD_DATE,'%Y-%m-%d').
            sql = Regex.Replace(sql, @"convert\(\s*n?varchar\(\s*\d+\s*\)\s*,\s*([^,()]+(?:\([^()]*\))?)\s*,\s*23\s*\)", "date_format($1,'%Y-%m-%d')", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"convert\(\s*n?varchar\(\s*\d+\s*\)\s*,\s*([^,()]+(?:\([^()]*\))?)\s*,\s*120\s*\)", "date_format($1,'%Y-%m-%d %H:%i:%s')", RegexOptions.IgnoreCase);
            return sql;
        }
    }
}
