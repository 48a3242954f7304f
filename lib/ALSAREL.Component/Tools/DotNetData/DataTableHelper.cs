/*
 * Cuts one page of rows out of a DataTable into a new table with the same schema.
 */
using System;
using System.Data;

namespace ALSAREL.Component.Tools.DotNetData
{
    /// <summary>
    /// DataTable 辅助方法
    /// </summary>
    public static class DataTableHelper
    {
        /// <summary>
        /// 取一页数据（页号从 1 开始；每页行数不大于 0 时返回全部）
        /// </summary>
        public static DataTable GetPagedTable(this DataTable t, int page, int size)
        {
            if (t == null || size <= 0)
            {
                return t;
            }
            DataTable result = t.Clone();
            // Page numbers below 1 are treated as 1. Page 2 with size 10 copies rows 10 to 19, and
            // a page past the end gives an empty table.
            int start = (Math.Max(page, 1) - 1) * size;
            for (int i = start; i < t.Rows.Count && i < start + size; i++)
            {
                result.ImportRow(t.Rows[i]);
            }
            return result;
        }
    }
}
