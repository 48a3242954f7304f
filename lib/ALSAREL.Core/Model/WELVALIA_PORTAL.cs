using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 门户栏目（属于 USER_ID 的门户配置）
    /// </summary>
    public class WELVALIA_PORTAL
    {
        /// <summary>主键</summary>
        public string P_ID { get; set; }

        /// <summary>用户ID</summary>
        public string USER_ID { get; set; }

        /// <summary>标题</summary>
        public string PORTAL_TITLE { get; set; }

        /// <summary>高度</summary>
        public string HEIGHT { get; set; }

        /// <summary>内容（enumData.PORTAL_CONTENT）</summary>
        public int? PORTAL_CONTENT { get; set; }

        /// <summary>所在列（0 起）</summary>
        public int? COLUMN_NO { get; set; }

        /// <summary>列内顺序</summary>
        public int? SEQ_NO { get; set; }

        /// <summary>创建时间</summary>
        public DateTime? CREATE_DATE { get; set; }
    }
}
