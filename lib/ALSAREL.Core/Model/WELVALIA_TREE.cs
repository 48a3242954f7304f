using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 层级树定义（TREE_CONTENT 为取节点的 SQL：列依次为 节点ID、上级ID、名称）
    /// </summary>
    public class WELVALIA_TREE
    {
        /// <summary>层级树编号（7 位）</summary>
        public string TREE_ID { get; set; }

        /// <summary>上级层级树（顶级为 100000）</summary>
        public string PARENT_TREE_ID { get; set; }

        /// <summary>名称</summary>
        public string TREE_NAME { get; set; }

        /// <summary>取节点的 SQL</summary>
        public string TREE_CONTENT { get; set; }

        /// <summary>根节点ID</summary>
        public string ROOT_ID { get; set; }

        /// <summary>根节点名称</summary>
        public string ROOT_NAME { get; set; }

        /// <summary>类型</summary>
        public decimal? TREE_TYPE { get; set; }
    }
}
