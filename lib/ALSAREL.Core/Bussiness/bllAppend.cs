/*
 * Extra properties that any record can carry. A function (WELVALIA_APPEND_FUNCTION) owns property
 * definitions ordered by SEQ, and each record's values are stored with its key in
 * PROPERTYINSTANCE_KEY. Deletes remove values, then definitions, then the function themselves.
 * GetPropertyBySeq and ChangePropertySeq work together for drag reordering: the first returns the
 * rows whose SEQ must change, and the caller writes new values with the second.
 * GetAllInstanceWithFullPropertis spreads the stored values onto the rows of a table as extra
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using ALSAREL.Component.Data;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 附加属性业务类：功能（WELVALIA_APPEND_FUNCTION）、属性定义（WELVALIA_APPEND_PROPERTY）、
    /// 每条记录的属性值（WELVALIA_APPENDPROPERTY_INSTANCE）
    /// </summary>
    public partial class bllAppend
    {
        #region 功能

        /// <summary>
        /// 保存功能：ID 已存在时修改，否则新增
        /// </summary>
        /// <returns>大于 0 成功；ID 为空或失败返回 -1</returns>
        public int SaveFunction(WELVALIA_APPEND_FUNCTION f)
        {
            // An id that is blank or only whitespace is refused before any query.
            if (string.IsNullOrWhiteSpace(f.PROPERTY_FUNCTION_ID))
            {
                return -1;
            }
            // Trimming makes " A" and "A" the same function.
            f.PROPERTY_FUNCTION_ID = f.PROPERTY_FUNCTION_ID.Trim();
            // The existence check chooses insert or update; an update changes only the name and
            // remark.
            int result = GetFunctionByFunctionID(f.PROPERTY_FUNCTION_ID) == null
                ? DbHelper.Insert("WELVALIA_APPEND_FUNCTION", f)
                : DbHelper.Execute("update WELVALIA_APPEND_FUNCTION set PROPERTY_FUCTION_NAME=@PROPERTY_FUCTION_NAME, PROPERTY_FUCTION_REMARK=@PROPERTY_FUCTION_REMARK where PROPERTY_FUNCTION_ID=@PROPERTY_FUNCTION_ID", f);
            // A result of 0 rows becomes -1, so callers check a single failure value.
            return result > 0 ? result : -1;
        }

        /// <summary>
        /// 按ID取功能；没有时为 null
        /// </summary>
        public WELVALIA_APPEND_FUNCTION GetFunctionByFunctionID(string id)
        {
            return DbHelper.First<WELVALIA_APPEND_FUNCTION>(DbHelper.Query("select * from WELVALIA_APPEND_FUNCTION where PROPERTY_FUNCTION_ID=@ID", new { ID = id }));
        }

        /// <summary>
        /// 删除功能及其属性定义、属性值
        /// </summary>
        /// <returns>大于 0 成功</returns>
        public int DeleteFunction(string id)
        {
            // Values go first through the join to their definitions; once the definitions are
            // deleted, that join could no longer find them.
            DbHelper.Execute("delete i from WELVALIA_APPENDPROPERTY_INSTANCE i join WELVALIA_APPEND_PROPERTY p on p.PROPERTY_ID=i.PROPERTY_ID where p.PROPERTY_FUNCTION_ID=@ID", new { ID = id });
            DbHelper.Execute("delete from WELVALIA_APPEND_PROPERTY where PROPERTY_FUNCTION_ID=@ID", new { ID = id });
            // Only the function row is counted, so a missing id returns 0.
            return DbHelper.Execute("delete from WELVALIA_APPEND_FUNCTION where PROPERTY_FUNCTION_ID=@ID", new { ID = id });
        }

        /// <summary>
        /// 全部功能
        /// </summary>
        public List<WELVALIA_APPEND_FUNCTION> GetAllFunction()
        {
            return DbHelper.ToList<WELVALIA_APPEND_FUNCTION>(DbHelper.Query("select * from WELVALIA_APPEND_FUNCTION order by PROPERTY_FUCTION_NAME"));
        }

        #endregion

        #region 属性定义

        /// <summary>
        /// 按ID取属性定义；没有时为 null
        /// </summary>
        public WELVALIA_APPEND_PROPERTY GetPropertyByPropertyID(string id)
        {
            return DbHelper.First<WELVALIA_APPEND_PROPERTY>(DbHelper.Query("select * from WELVALIA_APPEND_PROPERTY where PROPERTY_ID=@ID", new { ID = id }));
        }

        /// <summary>
        /// 修改属性定义（名称、控件类型、验证方式、数据源、修改人、修改时间）
        /// </summary>
        /// <returns>1 成功，小于 1 失败</returns>
        public int UpdateProperty(WELVALIA_APPEND_PROPERTY p)
        {
            // Returns whatever DbHelper.Update reports for the row matched by PROPERTY_ID.
            return DbHelper.Update("WELVALIA_APPEND_PROPERTY", p, "PROPERTY_ID");
        }

        /// <summary>
        /// 新增属性定义，排在该功能的最后；ID 为空时生成
        /// </summary>
        /// <returns>1 成功；ID 重复等失败返回 -1</returns>
        public int AddProperty(WELVALIA_APPEND_PROPERTY p)
        {
            if (string.IsNullOrEmpty(p.PROPERTY_ID))
            {
                // The generated id is "P" followed by 32 hex digits.
                p.PROPERTY_ID = "P" + Guid.NewGuid().ToString("N");
            }
            // An id already in use returns -1 and inserts nothing.
            if (GetPropertyByPropertyID(p.PROPERTY_ID) != null)
            {
                return -1;
            }
            // The new property goes last within its function: SEQ values 1 to 4 give 5, and a
            // function with none gives 1.
            p.SEQ = Convert.ToInt32(DbHelper.Scalar("select ifnull(max(SEQ),0)+1 from WELVALIA_APPEND_PROPERTY where PROPERTY_FUNCTION_ID=@ID", new { ID = p.PROPERTY_FUNCTION_ID }));
            return DbHelper.Insert("WELVALIA_APPEND_PROPERTY", p);
        }

        /// <summary>
        /// 功能的全部属性定义（按顺序）
        /// </summary>
        public List<WELVALIA_APPEND_PROPERTY> GetPropertyByFunctionID(string funcId)
        {
            return DbHelper.ToList<WELVALIA_APPEND_PROPERTY>(DbHelper.Query("select * from WELVALIA_APPEND_PROPERTY where PROPERTY_FUNCTION_ID=@ID order by SEQ", new { ID = funcId }));
        }

        /// <summary>
        /// 删除属性定义及其属性值
        /// </summary>
        /// <returns>大于 0 成功</returns>
        public int DeleteProperty(string id)
        {
            // Values are removed before the definition they belong to.
            DbHelper.Execute("delete from WELVALIA_APPENDPROPERTY_INSTANCE where PROPERTY_ID=@ID", new { ID = id });
            return DbHelper.Execute("delete from WELVALIA_APPEND_PROPERTY where PROPERTY_ID=@ID", new { ID = id });
        }

        /// <summary>
        /// 启用/停用属性（ENABLE）
        /// </summary>
        public void ChangePropertyStatus(WELVALIA_APPEND_PROPERTY p)
        {
            // Only ENABLE is written; the other fields of p are ignored.
            DbHelper.Execute("update WELVALIA_APPEND_PROPERTY set ENABLE=@ENABLE where PROPERTY_ID=@PROPERTY_ID", new { p.ENABLE, p.PROPERTY_ID });
        }

        /// <summary>
        /// 拖动排序时顺序要变的属性：拖动的属性及其原位置与新位置之间的属性
        /// </summary>
        /// <param name="funcId">功能ID</param>
        /// <param name="position">before：放在目标之前；after：放在目标之后</param>
        /// <param name="oldSeq">拖动属性的原顺序</param>
        /// <param name="newSeq">目标属性的顺序</param>
        /// <returns>PROPERTY_ID、SEQ</returns>
        public DataTable GetPropertyBySeq(string funcId, string position, int oldSeq, int newSeq)
        {
            int from, to;
            // Moving up, the range starts at the target (before) or just after it (after) and ends
            // at the old place: old 5, target 2, gives 2..5 for before and 3..5 for after.
            if (oldSeq > newSeq)
            {
                from = position == "before" ? newSeq : newSeq + 1;
                to = oldSeq;
            }
            else
            {
                // Moving down, the range starts at the old place and ends just before the target
                // (before) or at it (after): old 2, target 5, gives 2..4 or 2..5. When oldSeq
                // equals newSeq, before gives an empty range.
                from = oldSeq;
                to = position == "before" ? newSeq - 1 : newSeq;
            }
            string sql = "select PROPERTY_ID, SEQ from WELVALIA_APPEND_PROPERTY where PROPERTY_FUNCTION_ID=@ID and SEQ between @FROM and @TO order by SEQ";
            // The dragged property is always inside the range the caller renumbers.
            return DbHelper.Query(sql, new { ID = funcId, FROM = from, TO = to });
        }

        /// <summary>
        /// 修改属性顺序
        /// </summary>
        public int ChangePropertySeq(string propertyId, int seq)
        {
            return DbHelper.Execute("update WELVALIA_APPEND_PROPERTY set SEQ=@SEQ where PROPERTY_ID=@ID", new { SEQ = seq, ID = propertyId });
        }

        #endregion

        #region 属性值

        /// <summary>
        /// 功能的启用属性（按顺序）及某条记录的属性值
        /// </summary>
        /// <param name="functionId">功能ID</param>
        /// <param name="key">记录主键；"" 时属性值为空</param>
        /// <returns>PROPERTY_ID、PROPERTY_NAME、PROPERTY_CONTROL_TYPE、PROPERTY_CONTROL_VALITADOR、PROPERTY_CONTROL_DATASOURCE、PROPERTYINSTANCE_VALUE</returns>
        public DataTable GetPropertyAndValue(string functionId, string key)
        {
            // The left join keeps enabled properties that have no value for the key, and ifnull
            // turns their empty fields into "". Here ENABLE=1 selects enabled properties.
            string sql = "select p.PROPERTY_ID, p.PROPERTY_NAME, p.PROPERTY_CONTROL_TYPE, ifnull(p.PROPERTY_CONTROL_VALITADOR,'') as PROPERTY_CONTROL_VALITADOR, "
                + "ifnull(p.PROPERTY_CONTROL_DATASOURCE,'') as PROPERTY_CONTROL_DATASOURCE, ifnull(i.PROPERTYINSTANCE_VALUE,'') as PROPERTYINSTANCE_VALUE "
                + "from WELVALIA_APPEND_PROPERTY p left join WELVALIA_APPENDPROPERTY_INSTANCE i on i.PROPERTY_ID=p.PROPERTY_ID and i.PROPERTYINSTANCE_KEY=@KEY "
                + "where p.PROPERTY_FUNCTION_ID=@ID and p.ENABLE=1 order by p.SEQ";
            // A null key is treated the same as "".
            return DbHelper.Query(sql, new { ID = functionId, KEY = key ?? "" });
        }

        /// <summary>
        /// 保存记录的属性值（替换原值）；不符合属性验证方式的值不保存，并提示用户
        /// </summary>
        public void SavePropertyValue(WELVALIA_APPENDPROPERTY_INSTANCE v)
        {
            // A property id with no definition skips validation, and the value is still saved.
            WELVALIA_APPEND_PROPERTY p = GetPropertyByPropertyID(v.PROPERTY_ID);
            // A non-null result from ValidateUtil.Check is the refusal text; null lets the value
            // through.
            string refused = p == null ? null : ValidateUtil.Check(p.PROPERTY_CONTROL_VALITADOR, v.PROPERTYINSTANCE_VALUE);
            if (refused != null)
            {
                // The user is told which property was refused, and the stored value stays as it
                // was.
                ShowMsgHelper.ShowMessageBoxAlert("提示", p.PROPERTY_NAME + "：" + refused + "，未保存");
                return;
            }
            // Delete and then insert replaces the value, keeping one row per property and key.
            DbHelper.Execute("delete from WELVALIA_APPENDPROPERTY_INSTANCE where PROPERTY_ID=@PROPERTY_ID and PROPERTYINSTANCE_KEY=@PROPERTYINSTANCE_KEY", new { v.PROPERTY_ID, v.PROPERTYINSTANCE_KEY });
            DbHelper.Insert("WELVALIA_APPENDPROPERTY_INSTANCE", v);
        }

        /// <summary>
        /// 删除记录的全部属性值（删除记录时调用）
        /// </summary>
        public void DeletePropertyValueByKey(string key)
        {
            // Clears the key's values under every function.
            DbHelper.Execute("delete from WELVALIA_APPENDPROPERTY_INSTANCE where PROPERTYINSTANCE_KEY=@KEY", new { KEY = key });
        }

        /// <summary>
        /// 表的全部行，每个属性（按顺序）加一列（列名为属性名称），值为以 keyColumn 列为主键的属性值
        /// </summary>
        /// <param name="tableName">表名（如 MKM_ORDER_DETAIL）</param>
        /// <param name="functionId">功能ID</param>
        /// <param name="keyColumn">记录主键列，默认 P_ID</param>
        public DataTable GetAllInstanceWithFullPropertis(string tableName, string functionId, string keyColumn = "P_ID", object where = null)
        {
            // Both names are pasted into SQL text, so only word characters are accepted; anything
            // else throws ArgumentException. A null keyColumn falls back to P_ID.
            if (!Regex.IsMatch(tableName, @"^\w+$") || !Regex.IsMatch(keyColumn ?? "P_ID", @"^\w+$"))
            {
                throw new ArgumentException("表名或列名无效：" + tableName + "." + keyColumn);
            }
            DataTable dt = DbHelper.Query("select * from " + tableName);
            // All of the function's values are loaded once and matched to rows in memory.
            DataTable values = DbHelper.Query("select i.PROPERTYINSTANCE_KEY, p.PROPERTY_NAME, i.PROPERTYINSTANCE_VALUE from WELVALIA_APPENDPROPERTY_INSTANCE i "
                + "join WELVALIA_APPEND_PROPERTY p on p.PROPERTY_ID=i.PROPERTY_ID where p.PROPERTY_FUNCTION_ID=@ID", new { ID = functionId });
            // Every definition adds a column, enabled or not. A name the table already uses gets
            // no new column, so its values go into that existing column.
            foreach (WELVALIA_APPEND_PROPERTY p in GetPropertyByFunctionID(functionId))
            {
                if (!dt.Columns.Contains(p.PROPERTY_NAME))
                {
                    dt.Columns.Add(p.PROPERTY_NAME, typeof(string));
                }
            }
            foreach (DataRow row in dt.Rows)
            {
                // Keys are compared as strings, so a numeric P_ID of 12 matches the stored key
                // "12".
                string key = Convert.ToString(row[keyColumn ?? "P_ID"]);
                // Quotes are doubled for DataTable.Select syntax: the key O'1 becomes 'O''1'.
                foreach (DataRow v in values.Select("PROPERTYINSTANCE_KEY='" + key.Replace("'", "''") + "'"))
                {
                    // When two properties share a name, the value read last wins.
                    row[v["PROPERTY_NAME"].ToString()] = v["PROPERTYINSTANCE_VALUE"];
                }
            }
            return dt;
        }

        #endregion
    }
}
