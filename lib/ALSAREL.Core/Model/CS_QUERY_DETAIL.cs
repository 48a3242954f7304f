/*
 * One parameter of a configured query, placed by SEQ and sized with margin and width values; its
 * PARA_TYPE and IO_TYPE codes decide how DATASOURCE is read.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 综合查询参数 CS_QUERY_DETAIL（PARA_TYPE 0 数字 1 文本 2 选项 3 日期 4 存储过程；IO_TYPE 0 输入 1 输出）
    /// </summary>
    public partial class CS_QUERY_DETAIL
    {
        public string P_ID { get; set; }

        /// <summary>
        /// Holds the P_ID of the owning CS_QUERY row, not its QUERY_ID.
        /// </summary>
        public string QUERY_P_ID { get; set; }

        public string PARA_NAME { get; set; }

        /// <summary>
        /// The codes are nullable decimals, so checks must handle a missing type as well as the
        /// listed values.
        /// </summary>
        public decimal? PARA_TYPE { get; set; }

        public decimal? IO_TYPE { get; set; }

        /// <summary>选项的 SQL（TEXT、VALUE 列），或存储过程 PROC(:A,:B)</summary>
        public string DATASOURCE { get; set; }

        public decimal? MARGIN { get; set; }

        public decimal? COLUMN_WIDTH { get; set; }

        public decimal? WIDTH { get; set; }

        public decimal? SEQ { get; set; }

        public string CREATE_USER { get; set; }

        public DateTime? CREATE_DATE { get; set; }
    }
}
