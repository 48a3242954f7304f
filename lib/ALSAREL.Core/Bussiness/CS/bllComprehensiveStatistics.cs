/*
 * Data access for configurable queries. CS_QUERY holds a query definition, and CS_QUERY_DETAIL
 * holds its input (IO_TYPE 0) and output (IO_TYPE 1) parameters, linked by QUERY_P_ID. Screens
 * read parameter rows by query ID or by P_ID, run the configured stored procedure with positional
 * parameters, and save layout and per-parameter sizes. Save methods generate a GUID P_ID on
 * insert, stamp the user and time, and return -1 on failure. GetMarketOrderByFilter builds a
 * sales-order query whose extra columns and filters come from the append-property tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.CS
{
    /// <summary>
    /// 综合查询（CS_QUERY、CS_QUERY_DETAIL）
    /// </summary>
    public partial class bllComprehensiveStatistics
    {
        /// <summary>
        /// 查询标识为 flag 的查询的参数行（P_ID、PARA_TYPE、IO_TYPE、PARA_NAME、DATASOURCE）
        /// </summary>
        public DataTable GetParaByFlag(string flag)
        {
            // The join through CS_QUERY lets callers pass the QUERY_ID flag instead of the P_ID.
            // Rows come in SEQ order, with ties broken by creation time.
            return DbHelper.Query("select d.P_ID, d.PARA_TYPE, d.IO_TYPE, d.PARA_NAME, d.DATASOURCE, d.MARGIN, d.COLUMN_WIDTH, d.WIDTH from CS_QUERY_DETAIL d "
                + "join CS_QUERY q on q.P_ID=d.QUERY_P_ID where q.QUERY_ID=@flag order by d.SEQ, d.CREATE_DATE", new { flag });
        }

        /// <summary>
        /// 执行配置的存储过程，参数按名称顺序传入，返回其结果集（outParam 为原库的游标输出参数，MariaDB 的过程直接返回结果集）
        /// </summary>
        public DataTable ExecuteProcedure(string procName, string outParam, ArrayList paramNames, ArrayList paramValues)
        {
            // Values are bound by position as @p0, @p1, and so on, so only the order of paramNames
            // matters, not their text. Three values give "call proc(@p0,@p1,@p2)". paramValues
            // must hold at least as many items as paramNames.
            Dictionary<string, object> values = new Dictionary<string, object>();
            List<string> names = new List<string>();
            for (int i = 0; i < paramNames.Count; i++)
            {
                names.Add("@p" + i);
                values["p" + i] = paramValues[i];
            }
            // The result is whatever result set the procedure selects.
            return DbHelper.Query("call " + procName.Trim() + "(" + string.Join(",", names) + ")", values);
        }

        /// <summary>
        /// 查询（P_ID）的输入（0）或输出（1）参数
        /// </summary>
        public List<CS_QUERY_DETAIL> GetQueryParaList(string queryPid, int ioType)
        {
            return DbHelper.ToList<CS_QUERY_DETAIL>(DbHelper.Query("select * from CS_QUERY_DETAIL where QUERY_P_ID=@queryPid and IO_TYPE=@ioType order by SEQ, CREATE_DATE",
                new { queryPid, ioType }));
        }

        public List<CS_QUERY> GetQueryList()
        {
            return DbHelper.ToList<CS_QUERY>(DbHelper.Query("select * from CS_QUERY order by CREATE_DATE"));
        }

        /// <summary>
        /// 新增（P_ID 为空）或修改查询，失败返回 -1
        /// </summary>
        public int SaveQuery(CS_QUERY query, string userId)
        {
            try
            {
                if (string.IsNullOrEmpty(query.P_ID))
                {
                    // The new GUID is written back into query.P_ID, so the caller sees the key
                    // after the insert.
                    query.P_ID = Guid.NewGuid().ToString();
                    query.CREATE_USER = userId;
                    query.CREATE_DATE = DateTime.Now;
                    return DbHelper.Insert("CS_QUERY", query);
                }
                query.MODIFY_USER = userId;
                query.MODIFY_DATE = DateTime.Now;
                // P_ID is named as the key column that DbHelper.Update matches on.
                return DbHelper.Update("CS_QUERY", query, "P_ID");
            }
            catch (Exception)
            {
                // Any exception becomes -1, so callers only test one value.
                return -1;
            }
        }

        /// <summary>
        /// 删除查询及其参数
        /// </summary>
        public int DeleteQuery(string pid)
        {
            // Parameter rows are removed first, so none is left pointing at a deleted query.
            DbHelper.Execute("delete from CS_QUERY_DETAIL where QUERY_P_ID=@pid", new { pid });
            // The returned count is only that of the CS_QUERY delete, so 0 means no query matched
            // even if parameter rows were removed.
            return DbHelper.Execute("delete from CS_QUERY where P_ID=@pid", new { pid });
        }

        /// <summary>
        /// 查询（P_ID）的全部参数
        /// </summary>
        public DataTable GetQueryParaList(string queryPid)
        {
            // Ordering by IO_TYPE first puts all inputs before all outputs.
            return DbHelper.Query("select * from CS_QUERY_DETAIL where QUERY_P_ID=@queryPid order by IO_TYPE, SEQ, CREATE_DATE", new { queryPid });
        }

        /// <summary>
        /// 查询（P_ID）本身，没有时为 null
        /// </summary>
        public DataTable GetQueryByQueryId(string pid)
        {
            DataTable dt = DbHelper.Query("select * from CS_QUERY where P_ID=@pid", new { pid });
            // An empty result becomes null, so callers must check for null rather than for zero
            // rows.
            return dt.Rows.Count == 0 ? null : dt;
        }

        /// <summary>
        /// 保存查询的布局、外边距、内边距，失败返回 -1
        /// </summary>
        public int UpdateQueryDisplay(CS_QUERY query, string userId)
        {
            // Only exactly one changed row counts as success. An unknown P_ID gives -1.
            return DbHelper.Execute("update CS_QUERY set LAYOUT=@LAYOUT, MARGIN=@MARGIN, PADDING=@PADDING, MODIFY_USER=@userId, MODIFY_DATE=now() where P_ID=@P_ID",
                new { query.LAYOUT, query.MARGIN, query.PADDING, userId, query.P_ID }) == 1 ? 1 : -1;
        }

        /// <summary>
        /// 新增（P_ID 为空或不存在）或修改查询的参数，失败返回 -1
        /// </summary>
        public int SaveQueryPara(CS_QUERY_DETAIL detail, string queryPid, string userId)
        {
            try
            {
                detail.QUERY_P_ID = queryPid;
                // The row is looked up by P_ID before choosing to update. A client-supplied P_ID
                // that is not yet stored is therefore inserted under that ID instead of failing.
                if (!string.IsNullOrEmpty(detail.P_ID) && DbHelper.Scalar("select 1 from CS_QUERY_DETAIL where P_ID=@P_ID", new { detail.P_ID }) != null)
                    return DbHelper.Update("CS_QUERY_DETAIL", detail, "P_ID");
                if (string.IsNullOrEmpty(detail.P_ID)) detail.P_ID = Guid.NewGuid().ToString();
                detail.CREATE_USER = userId;
                detail.CREATE_DATE = DateTime.Now;
                return DbHelper.Insert("CS_QUERY_DETAIL", detail);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public int DeletePara(CS_QUERY_DETAIL detail)
        {
            // Deletion uses P_ID alone, and the object's other fields are ignored. Returns 1 only
            // when exactly one row went.
            return DbHelper.Execute("delete from CS_QUERY_DETAIL where P_ID=@P_ID", new { detail.P_ID }) == 1 ? 1 : -1;
        }

        /// <summary>
        /// 销售订单查询：订单产品行，客户、产品名称模糊匹配；附加属性功能 appendFunctionId 的属性值（按订单行）作为附加列，
        /// filterFields 为附加属性ID、filterValues 为其值（模糊匹配）
        /// </summary>
        public DataTable GetMarketOrderByFilter(string customerName, string productName, string appendFunctionId, ArrayList filterFields, ArrayList filterValues)
        {
            // Null name filters become "", so like '%%' matches every row, and ifnull lets null
            // customers or names match too.
            Dictionary<string, object> values = new Dictionary<string, object> { { "customerName", customerName ?? "" }, { "productName", productName ?? "" } };
            StringBuilder sql = new StringBuilder("select o.ORDER_ID 订单号, o.CUSTOMER 客户, o.PROJECT_NAME 项目名称, d.MATERIAL_NAME 产品名称, d.MATERIAL_NUM 数量, o.CREATE_DATE 下单日期");
            // Only the enabled properties of the function become extra columns, in SEQ order.
            DataTable properties = DbHelper.Query("select PROPERTY_ID, PROPERTY_NAME from WELVALIA_APPEND_PROPERTY where PROPERTY_FUNCTION_ID=@appendFunctionId and ENABLE=1 order by SEQ",
                new { appendFunctionId });
            for (int i = 0; i < properties.Rows.Count; i++)
            {
                // Each property ID is bound as @a0, @a1, and so on, while its name becomes the
                // column alias in backticks with inner backticks doubled. For example, Color`X
                // becomes `Color``X`.
                values["a" + i] = properties.Rows[i]["PROPERTY_ID"];
                // The correlated subquery fetches the value stored for this order line, keyed by
                // the detail P_ID. It is null when none is stored.
                sql.Append(", (select PROPERTYINSTANCE_VALUE from WELVALIA_APPENDPROPERTY_INSTANCE where PROPERTY_ID=@a" + i + " and PROPERTYINSTANCE_KEY=d.P_ID) `"
                    + properties.Rows[i]["PROPERTY_NAME"].ToString().Replace("`", "``") + "`");
            }
            // Only orders with STATUS '1' are listed, with one result row per order detail line.
            sql.Append(" from MKM_ORDER o join MKM_ORDER_DETAIL d on d.ORDER_ID=o.ORDER_ID where o.STATUS='1' and ifnull(o.CUSTOMER, '') like concat('%', @customerName, '%') "
                + "and ifnull(d.MATERIAL_NAME, '') like concat('%', @productName, '%')");
            // filterValues must hold at least as many items as filterFields. Each pair adds an
            // exists test, so every filter must match. Fields [P1, P2] require both properties to
            // contain their values.
            for (int i = 0; i < filterFields.Count; i++)
            {
                values["f" + i] = filterFields[i];
                values["v" + i] = filterValues[i];
                sql.Append(" and exists (select 1 from WELVALIA_APPENDPROPERTY_INSTANCE f where f.PROPERTY_ID=@f" + i + " and f.PROPERTYINSTANCE_KEY=d.P_ID and f.PROPERTYINSTANCE_VALUE like concat('%', @v" + i + ", '%'))");
            }
            // Newest orders come first, with ties broken by order ID.
            return DbHelper.Query(sql.Append(" order by o.CREATE_DATE desc, o.ORDER_ID").ToString(), values);
        }

        /// <summary>
        /// 修改参数的一个数值列（外边距、列宽、宽度、顺序），失败返回 -1
        /// </summary>
        public int SaveParaValue(string id, string field, float value)
        {
            // The column name is checked against a fixed list because it is placed into the SQL
            // text. Any other field returns -1 without touching the database.
            if (Array.IndexOf(new[] { "MARGIN", "COLUMN_WIDTH", "WIDTH", "SEQ" }, field) < 0) return -1;
            // value is a float, so fractional widths or sequence numbers are stored as given.
            return DbHelper.Execute("update CS_QUERY_DETAIL set " + field + "=@value where P_ID=@id", new { value, id }) == 1 ? 1 : -1;
        }
    }
}
