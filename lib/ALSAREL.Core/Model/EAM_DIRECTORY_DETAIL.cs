using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 档案目录项（树，根的 PARENT_ID 为 SYSTEM）
    /// </summary>
    public class EAM_DIRECTORY_DETAIL
    {
        /// <summary>主键</summary>
        public string P_ID { get; set; }

        /// <summary>目录模板</summary>
        public string DIRECTORY_ID { get; set; }

        /// <summary>上级目录项</summary>
        public string PARENT_ID { get; set; }

        /// <summary>目录项名</summary>
        public string ITEM_NAME { get; set; }

        /// <summary>目录项描述</summary>
        public string ITEM_DSCR { get; set; }

        /// <summary>顺序</summary>
        public int? SEQ_NO { get; set; }

        /// <summary>备注</summary>
        public string REMARK { get; set; }

        /// <summary>创建人</summary>
        public string CREATE_USER { get; set; }

        /// <summary>创建时间</summary>
        public DateTime? CREATE_DATE { get; set; }

        /// <summary>修改时间</summary>
        public DateTime? MODIFY_DATE { get; set; }
    }
}
