/*
 * Configuration for one general query page: its identifier, name, URL, layout text and spacing
 * values, plus audit fields.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 综合查询配置 CS_QUERY
    /// </summary>
    public partial class CS_QUERY
    {
        /// <summary>
        /// P_ID is the row key; QUERY_ID is a separate value used to pick the query, so the two
        /// must not be confused.
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>查询标识（页面参数 FLAG）</summary>
        public string QUERY_ID { get; set; }

        public string QUERY_NAME { get; set; }

        public string QUERY_URL { get; set; }

        public string LAYOUT { get; set; }

        public decimal? MARGIN { get; set; }

        public decimal? PADDING { get; set; }

        public string REMARK { get; set; }

        public string CREATE_USER { get; set; }

        public DateTime? CREATE_DATE { get; set; }

        public string MODIFY_USER { get; set; }

        public DateTime? MODIFY_DATE { get; set; }
    }
}
