using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 目录项内容（数据源）
    /// </summary>
    public class EAM_DIRECTORY_CONTENT
    {
        /// <summary>主键</summary>
        public string P_ID { get; set; }

        /// <summary>目录项</summary>
        public string DIRECTORY_ITEM_PID { get; set; }

        /// <summary>数据源类型</summary>
        public string DATASOURCE_TYPE { get; set; }

        /// <summary>数据源类型描述</summary>
        public string DATASOURCE_TYPE_DSCR { get; set; }

        /// <summary>数据源</summary>
        public string DATASOURCE { get; set; }

        /// <summary>数据源名称</summary>
        public string DATASOURCE_NAME { get; set; }

        /// <summary>创建人</summary>
        public string CREATE_USER { get; set; }

        /// <summary>创建时间</summary>
        public DateTime? CREATE_DATE { get; set; }

        /// <summary>修改时间</summary>
        public DateTime? MODIFY_DATE { get; set; }
    }
}
