/*
 * Shared data access for category trees, category parameters and per-item parameter values. The
 * code is parameterized by table names so equipment and measuring tools reuse the same SQL. Table
 * names come from the constructor and are concatenated into statements, while keys and values are
 * bound as parameters. Top categories hang under the parent ID SYSTEM, which delete and update
 * refuse to touch. Unchanged compares MODIFY_DATE with the value a client last read, as an
 * optimistic concurrency check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using Ext.Net;

namespace ALSAREL.Core.Bussiness.EAMS
{
    /// <summary>
    /// 设备与计量器具共用的分类树、分类参数与参数值的数据访问（表结构相同，表名不同）
    /// </summary>
    internal class EamSort
    {
        /// <summary>
        /// The table names are fixed per instance and reused in every statement, so they must name
        /// tables with the shared column layout.
        /// </summary>
        private readonly string sortTable;
        private readonly string paraTable;
        private readonly string valueTable;

        public EamSort(string sortTable, string paraTable, string valueTable)
        {
            this.sortTable = sortTable;
            this.paraTable = paraTable;
            this.valueTable = valueTable;
        }

        /// <summary>
        /// 分类树：PARENT_ID 为 SYSTEM 的根及其子孙；节点带 SORT_ID、PARENT_ID、SORT_NAME、SORT_DSCR、REMARK、MODIFY_DATE
        /// </summary>
        public NodeCollection InitTree(NodeCollection root, HashSet<string> checkedIds)
        {
            if (root == null)
            {
                root = new NodeCollection();
            }
            // All categories are read in one query and the tree is assembled in memory. Ordering
            // by SORT_ID fixes the order of siblings.
            DataTable dt = DbHelper.Query("select SORT_ID, PARENT_ID, SORT_NAME, SORT_DSCR, REMARK, MODIFY_DATE from " + sortTable + " order by SORT_ID");
            // Top-level nodes are rows whose PARENT_ID is the literal SYSTEM. Rows whose parent
            // chain never reaches SYSTEM do not appear.
            foreach (Node node in Nodes(dt, "SORT_ID", "SORT_NAME", "SYSTEM", checkedIds))
            {
                root.Add(node);
            }
            return root;
        }

        /// <summary>
        /// 把 PARENT_ID 为 parentId 的行挂成节点（递归），行的各列作为节点属性
        /// </summary>
        internal static List<Node> Nodes(DataTable dt, string idColumn, string textColumn, string parentId, HashSet<string> checkedIds)
        {
            List<Node> list = new List<Node>();
            // This is a DataTable.Select filter expression, so single quotes in parentId are
            // doubled to keep the literal valid. a'b becomes 'a''b'.
            foreach (DataRow row in dt.Select("PARENT_ID='" + parentId.Replace("'", "''") + "'"))
            {
                Node node = new Node { NodeID = row[idColumn].ToString(), Text = row[textColumn].ToString() };
                foreach (DataColumn col in dt.Columns)
                {
                    object v = row[col];
                    // Every column becomes a node attribute. DateTime values are formatted as
                    // yyyy-MM-dd HH:mm:ss, and DBNull becomes an empty string.
                    node.CustomAttributes.Add(new ConfigItem(col.ColumnName, v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss") : v.ToString(), ParameterMode.Value));
                }
                if (checkedIds != null)
                {
                    // Checked is set only when a checked set is given, so trees without checkboxes
                    // leave it untouched.
                    node.Checked = checkedIds.Contains(node.NodeID);
                }
                // Each level scans the whole table again with Select to find its children.
                node.Children.AddRange(Nodes(dt, idColumn, textColumn, node.NodeID, checkedIds));
                node.Leaf = node.Children.Count == 0;
                // Only nodes with children start expanded.
                node.Expanded = !node.Leaf;
                list.Add(node);
            }
            return list;
        }

        /// <summary>
        /// 分类及其全部子孙分类的编码（用于按分类筛选台账）
        /// </summary>
        public string Descendants(string column)
        {
            // Returns a SQL fragment, not a result: "column in (...)" over a recursive CTE that
            // walks from the category down to all its descendants. The caller must bind @SORT_ID.
            // For category C with child C1 and grandchild C11, the fragment matches C, C1 and C11.
            return column + " in (with recursive s as (select SORT_ID from " + sortTable + " where SORT_ID=@SORT_ID "
                + "union all select c.SORT_ID from " + sortTable + " c join s on c.PARENT_ID=s.SORT_ID) select SORT_ID from s)";
        }

        /// <summary>
        /// 删除分类：有子分类、台账或参数的分类不删除
        /// </summary>
        /// <returns>删除的行数；不可删除或失败返回 -1</returns>
        public int Delete(string sortId, string ledgerTable)
        {
            // The sum counts child categories, ledger rows in the given table and parameter
            // definitions, and adds 1 if the category itself sits directly under SYSTEM. Any
            // positive total blocks the delete.
            string used = "select (select count(*) from " + sortTable + " where PARENT_ID=@SORT_ID) + (select count(*) from " + ledgerTable + " where SORT_ID=@SORT_ID) "
                + "+ (select count(*) from " + paraTable + " where SORT_ID=@SORT_ID) + (select count(*) from " + sortTable + " where SORT_ID=@SORT_ID and PARENT_ID='SYSTEM')";
            // Convert.ToInt64 accepts whatever numeric type the driver returns for the sum.
            if (Convert.ToInt64(DbHelper.Scalar(used, new { SORT_ID = sortId })) > 0)
            {
                return -1;
            }
            // Returns 0 when no category has this ID.
            return DbHelper.Execute("delete from " + sortTable + " where SORT_ID=@SORT_ID", new { SORT_ID = sortId });
        }

        /// <summary>
        /// 插入一个分类：编码不为空、不重复，父分类须存在
        /// </summary>
        private string InsertSql
        {
            get
            {
                // The insert ... select ... where form inserts zero rows when a condition fails,
                // so rejection shows as an affected count other than 1 rather than as an error.
                // Because the parent must already exist as a row, a category under SYSTEM can only
                // be added if a row with ID SYSTEM exists.
                return "insert into " + sortTable + " (SORT_ID, SORT_NAME, SORT_DSCR, PARENT_ID, REMARK, CREATE_USER, CREATE_DATE, MODIFY_USER, MODIFY_DATE) "
                    + "select @SORT_ID, @SORT_NAME, @SORT_DSCR, @PARENT_ID, @REMARK, @USER_ID, now(), @USER_ID, now() from dual "
                    + "where @SORT_ID<>'' and exists (select 1 from " + sortTable + " where SORT_ID=@PARENT_ID) and not exists (select 1 from " + sortTable + " where SORT_ID=@SORT_ID)";
            }
        }

        /// <summary>
        /// 新增分类（编码不可重复，父分类须存在）
        /// </summary>
        public bool Insert(object sort, string userId)
        {
            try
            {
                // A duplicate ID, an empty ID or a missing parent gives 0 rows and so false.
                // Database errors also give false.
                return DbHelper.Execute(InsertSql, Values(sort, userId)) == 1;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 分类未被他人修改：库中存在且修改时间与提交的一致（未提交修改时间时只看存在）
        /// </summary>
        public bool Check(string sortId, DateTime? modifyDate)
        {
            return Unchanged(sortTable, "SORT_ID", sortId, modifyDate);
        }

        /// <summary>
        /// 行未被他人修改：库中存在且修改时间与提交的一致（未提交修改时间时只看存在）
        /// </summary>
        internal static bool Unchanged(string table, string keyColumn, string key, DateTime? modifyDate)
        {
            DataTable dt = DbHelper.Query("select MODIFY_DATE from " + table + " where " + keyColumn + "=@KEY", new { KEY = key });
            if (dt.Rows.Count == 0)
            {
                return false;
            }
            object stored = dt.Rows[0]["MODIFY_DATE"];
            // A stored time within one second of the submitted one counts as unchanged, so
            // fractional-second differences do not matter. 10:00:00.4 against 10:00:00 passes. A
            // null stored time also passes.
            return modifyDate == null || stored == DBNull.Value || Math.Abs(((DateTime)stored - modifyDate.Value).TotalSeconds) < 1;
        }

        /// <summary>
        /// 修改分类名称、描述、备注
        /// </summary>
        public bool Update(object sort, string userId)
        {
            // Categories directly under SYSTEM are never updated here. PARENT_ID is not in the set
            // list, so a category cannot be moved this way.
            return DbHelper.Execute("update " + sortTable + " set SORT_NAME=@SORT_NAME, SORT_DSCR=@SORT_DSCR, REMARK=@REMARK, MODIFY_USER=@USER_ID, MODIFY_DATE=now() "
                + "where SORT_ID=@SORT_ID and PARENT_ID<>'SYSTEM'", Values(sort, userId)) == 1;
        }

        private static Dictionary<string, object> Values(object sort, string userId)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach (string name in new[] { "SORT_ID", "SORT_NAME", "SORT_DSCR", "PARENT_ID", "REMARK" })
            {
                // Properties are read by reflection from whatever object is passed. Each of the
                // five names must exist as a public property, otherwise GetProperty returns null
                // and the call throws.
                values[name] = sort.GetType().GetProperty(name).GetValue(sort, null);
            }
            values["USER_ID"] = userId;
            return values;
        }

        /// <summary>
        /// 导入分类：一行不合格（编码为空或已存在、父分类不存在）则整批不导入
        /// </summary>
        public bool Import<T>(List<T> list, string userId)
        {
            // All inserts share one connection and one transaction. The first row that inserts
            // zero rows rolls back the whole batch, so 50 rows with a bad 30th leave nothing
            // inserted. An exception leaves the using block without Commit.
            using (MySqlConnector.MySqlConnection conn = DbHelper.Open())
            using (MySqlConnector.MySqlTransaction tx = conn.BeginTransaction())
            {
                foreach (T sort in list)
                {
                    Dictionary<string, object> v = Values(sort, userId);
                    // Commands are built here rather than through DbHelper so they run on the
                    // transaction's connection.
                    MySqlConnector.MySqlCommand cmd = new MySqlConnector.MySqlCommand(InsertSql, conn, tx);
                    foreach (KeyValuePair<string, object> p in v)
                    {
                        // Null values are bound as "". A null SORT_ID therefore fails the
                        // @SORT_ID<>'' test, and a null REMARK is stored as empty text.
                        cmd.Parameters.AddWithValue("@" + p.Key, p.Value ?? "");
                    }
                    if (cmd.ExecuteNonQuery() != 1)
                    {
                        tx.Rollback();
                        return false;
                    }
                }
                tx.Commit();
                return true;
            }
        }

        /// <summary>
        /// 分类的参数定义（分类为空时为全部分类的参数）
        /// </summary>
        public DataTable GetPara(string sortId)
        {
            // A null or empty sortId disables the category filter through @SORT_ID=''. The left
            // joins keep parameters whose category or unit row is missing.
            return DbHelper.Query("select p.*, s.SORT_NAME, u.UNIT_NAME from " + paraTable + " p left join " + sortTable + " s on s.SORT_ID=p.SORT_ID "
                + "left join WELVALIA_UNIT u on u.UNIT_ID=p.UNIT where (@SORT_ID='' or p.SORT_ID=@SORT_ID) order by p.SORT_ID, p.PARA_NAME", new { SORT_ID = sortId ?? "" });
        }

        /// <summary>
        /// 分类参数与某一台账的参数值：PARA_ID、PARA_NAME、DATA_TYPE、UNIT、P_ID（无值时为空串）、PARA_VALUE
        /// </summary>
        public DataTable GetParaAndValue(string sortId, string pid)
        {
            // The value join also matches the item ID, so every parameter of the category is
            // listed, with empty P_ID and PARA_VALUE when no value is stored for that item yet.
            return DbHelper.Query("select p.PARA_ID, p.SORT_ID, p.PARA_NAME, p.DATA_TYPE, p.UNIT, ifnull(v.P_ID,'') as P_ID, ifnull(v.PARA_VALUE,'') as PARA_VALUE from " + paraTable + " p "
                + "left join " + valueTable + " v on v.PARA_P_ID=p.PARA_ID and v.DEVICE_P_ID=@PID where p.SORT_ID=@SORT_ID order by p.PARA_NAME", new { SORT_ID = sortId, PID = pid });
        }

        /// <summary>
        /// 保存参数定义：flag "0" 新增，其余修改
        /// </summary>
        /// <returns>影响行数；失败返回 -1</returns>
        public int SavePara(object para, string flag, string userId)
        {
            try
            {
                Dictionary<string, object> v = new Dictionary<string, object>();
                foreach (string name in new[] { "PARA_ID", "SORT_ID", "PARA_NAME", "DATA_TYPE", "UNIT", "REMARK" })
                {
                    v[name] = para.GetType().GetProperty(name).GetValue(para, null);
                }
                v["USER_ID"] = userId;
                // Flag "0" inserts under a new GUID and ignores any PARA_ID on the object. A null
                // DATA_TYPE is stored as '1'.
                if (flag == "0")
                {
                    v["PARA_ID"] = Guid.NewGuid().ToString();
                    return DbHelper.Execute("insert into " + paraTable + " (PARA_ID, SORT_ID, PARA_NAME, DATA_TYPE, UNIT, REMARK, CREATE_USER, CREATE_DATE, MODIFY_USER, MODIFY_DATE) "
                        + "values (@PARA_ID, @SORT_ID, @PARA_NAME, ifnull(@DATA_TYPE,'1'), @UNIT, @REMARK, @USER_ID, now(), @USER_ID, now())", v);
                }
                // A null DATA_TYPE keeps the stored one. SORT_ID is never changed by an update.
                int n = DbHelper.Execute("update " + paraTable + " set PARA_NAME=@PARA_NAME, DATA_TYPE=ifnull(@DATA_TYPE,DATA_TYPE), UNIT=@UNIT, REMARK=@REMARK, "
                    + "MODIFY_USER=@USER_ID, MODIFY_DATE=now() where PARA_ID=@PARA_ID", v);
                // An unknown PARA_ID updates zero rows and is reported as -1, the same as a
                // failure.
                return n > 0 ? n : -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 保存参数值：新行插入，已有的行（同一 P_ID）改值
        /// </summary>
        public bool SaveValues<T>(List<T> list)
        {
            try
            {
                foreach (T value in list)
                {
                    // An existing row with the same key has its value, user and time replaced,
                    // while DEVICE_P_ID and PARA_P_ID stay as stored. Rows are written one by one,
                    // so when one fails the earlier rows stay saved and the method returns false.
                    DbHelper.Execute("insert into " + valueTable + " (P_ID, DEVICE_P_ID, PARA_P_ID, PARA_NAME, PARA_VALUE, MODIFY_USER, MODIFY_DATE) "
                        + "values (@P_ID, @DEVICE_P_ID, @PARA_P_ID, @PARA_NAME, @PARA_VALUE, @MODIFY_USER, @MODIFY_DATE) "
                        + "on duplicate key update PARA_VALUE=@PARA_VALUE, MODIFY_USER=@MODIFY_USER, MODIFY_DATE=@MODIFY_DATE", value);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 计量单位
        /// </summary>
        public static List<Model.WELVALIA_UNIT> GetUnit()
        {
            // Static, because the unit table is the same for every category set.
            return DbHelper.ToList<Model.WELVALIA_UNIT>(DbHelper.Query("select * from WELVALIA_UNIT order by SEQ_NO"));
        }
    }
}
