/*
 * Paged grid query: column filters, page size and start row.
 */
using System;
using System.Collections.Generic;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 分页表格的查询：表头筛选（列名 -> 值）、每页行数、起始行
    /// </summary>
    public partial class GpnlModel
    {
        public Dictionary<string, string> FILTERS { get; set; }

        public int LIMIT { get; set; }

        /// <summary>
        /// Row offset, not page number; for example, LIMIT 20 with START 40 asks for page three.
        /// </summary>
        public int START { get; set; }
    }
}
