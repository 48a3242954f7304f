/*
 * Reads and maintains data dictionary items in WELVALIA_DICTIONARY. Each item belongs to a
 * table/column pair (TABLE_ID, COL_ID) and carries a CODE, NAME and SEQ_NO. InitTree builds the
 * Ext.Net tree from both the declared columns and the columns that already have items. Each column
 * leaf carries TABLE_ID and COL_ID as attributes, which are the keys GetDictionary and
 * AddDictionary work with. Add and update report failure as -1 instead of throwing, and delete
 * sums the per-id row counts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;
using Ext.Net;

namespace ALSAREL.Core.Bussiness.WELVALIA
{
    /// <summary>
    /// 数据字典业务类（WELVALIA_DICTIONARY；可维护的 表、字段 定义在 WELVALIA_DICTIONARY_COLUMN）
    /// </summary>
    public partial class bllDictionary
    {
        /// <summary>
        /// 某表某字段的字典项（按顺序）
        /// </summary>
        /// <param name="tableId">表编码，如 EAM_FAULT</param>
        /// <param name="colId">字段编码，如 FAULT_LEVEL</param>
        /// <returns>P_ID、TABLE_ID、TABLE_NAME、COL_ID、COL_NAME、CODE、NAME、SEQ_NO、REMARK</returns>
        public DataTable GetDictionary(string tableId, string colId)
        {
            // Sorting by SEQ_NO and then by CODE gives items that share a sequence number a fixed
            // order.
            return DbHelper.Query("select * from WELVALIA_DICTIONARY where TABLE_ID=@TABLE_ID and COL_ID=@COL_ID order by SEQ_NO, CODE",
                new { TABLE_ID = tableId, COL_ID = colId });
        }

        /// <summary>
        /// 字典树：根 100000 → 表 → 字段；字段节点带属性 TABLE_ID、TABLE_NAME、COL_ID、COL_NAME
        /// </summary>
        public void InitTree(NodeCollection root)
        {
            // The union all merges columns declared in WELVALIA_DICTIONARY_COLUMN with columns
            // that so far exist only in item rows, and group by collapses each pair to one row;
            // max() picks a single name when the two sources disagree. Sorting by TABLE_ID is what
            // lets the loop below put all of a table's columns under one node.
            string sql = "select TABLE_ID, max(TABLE_NAME) as TABLE_NAME, COL_ID, max(COL_NAME) as COL_NAME from ("
                + "select TABLE_ID, TABLE_NAME, COL_ID, COL_NAME from WELVALIA_DICTIONARY_COLUMN union all "
                + "select TABLE_ID, TABLE_NAME, COL_ID, COL_NAME from WELVALIA_DICTIONARY) t group by TABLE_ID, COL_ID order by TABLE_ID, COL_ID";
            DataTable dt = DbHelper.Query(sql);
            Node rootNode = new Node { NodeID = "100000", Text = "数据字典", Expanded = true };
            root.Add(rootNode);
            Node table = null;
            foreach (DataRow row in dt.Rows)
            {
                string tableId = row["TABLE_ID"].ToString();
                // Because rows arrive sorted by TABLE_ID, a new table node is made only when the
                // id changes; rows EAM_FAULT.A, EAM_FAULT.B and EAM_X.C give two table nodes,
                // holding two leaves and one leaf.
                if (table == null || table.NodeID != tableId)
                {
                    table = new Node { NodeID = tableId, Text = row["TABLE_NAME"].ToString(), Expanded = true };
                    rootNode.Children.Add(table);
                }
                // Prefixing the column id with the table id keeps leaf ids distinct when two
                // tables share a COL_ID, e.g. "EAM_FAULT.FAULT_LEVEL".
                Node col = new Node { NodeID = tableId + "." + row["COL_ID"], Text = row["COL_NAME"].ToString(), Leaf = true };
                foreach (string name in new[] { "TABLE_ID", "TABLE_NAME", "COL_ID", "COL_NAME" })
                {
                    // ParameterMode.Value sends each attribute to the client as a plain string
                    // value on the node.
                    col.CustomAttributes.Add(new ConfigItem(name, row[name].ToString(), ParameterMode.Value));
                }
                table.Children.Add(col);
            }
        }

        /// <summary>
        /// 新增字典项
        /// </summary>
        /// <returns>影响行数；失败（表或字段未选、编码重复）返回 -1</returns>
        public int AddDictionary(WELVALIA_DICTIONARY d)
        {
            // An empty TABLE_ID, COL_ID or CODE returns -1 before the database is touched.
            if (string.IsNullOrEmpty(d.TABLE_ID) || string.IsNullOrEmpty(d.COL_ID) || string.IsNullOrEmpty(d.CODE))
            {
                return -1;
            }
            try
            {
                return DbHelper.Insert("WELVALIA_DICTIONARY", d);
            }
            catch (Exception)
            {
                // Any insert exception, including a duplicate code rejected by the database,
                // becomes -1.
                return -1;
            }
        }

        /// <summary>
        /// 修改字典项（编码、名称、顺序、备注）
        /// </summary>
        /// <returns>影响行数；失败返回 -1</returns>
        public int UpdateDictionary(WELVALIA_DICTIONARY d)
        {
            try
            {
                string sql = "update WELVALIA_DICTIONARY set CODE=@CODE, NAME=@NAME, SEQ_NO=@SEQ_NO, REMARK=@REMARK where P_ID=@P_ID";
                int result = DbHelper.Execute(sql, new { d.CODE, d.NAME, d.SEQ_NO, d.REMARK, d.P_ID });
                // Zero rows updated, meaning no row has that P_ID, is reported as -1, the same as
                // an exception.
                return result > 0 ? result : -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 删除字典项
        /// </summary>
        /// <returns>删除的行数</returns>
        public int DeleteDictionary(List<string> ids)
        {
            int result = 0;
            // Each id is deleted by its own statement; an empty list returns 0, and an id that
            // matches nothing adds 0.
            foreach (string id in ids)
            {
                result += DbHelper.Execute("delete from WELVALIA_DICTIONARY where P_ID=@P_ID", new { P_ID = id });
            }
            return result;
        }
    }
}
