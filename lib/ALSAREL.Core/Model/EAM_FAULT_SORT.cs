using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 故障、隐患分类 EAM_FAULT_SORT（树，根的 PARENT_ID 为 SYSTEM）
    /// </summary>
    public class EAM_FAULT_SORT
    {
        /// <summary>分类编号</summary>
        public string SORT_ID { get; set; }

        /// <summary>上级分类</summary>
        public string PARENT_ID { get; set; }

        /// <summary>分类名称</summary>
        public string SORT_NAME { get; set; }

        /// <summary>分类描述</summary>
        public string SORT_DSCR { get; set; }

        /// <summary>同级顺序</summary>
        public decimal? SEQ { get; set; }

        /// <summary>创建人</summary>
        public string CREATE_USER { get; set; }

        /// <summary>创建时间</summary>
        public DateTime? CREATE_DATE { get; set; }
    }
}
