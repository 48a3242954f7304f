using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 用户组
    /// </summary>
    public class WELVALIA_USERGROUP
    {
        /// <summary>用户组ID</summary>
        public string USERGROUP_ID { get; set; }

        /// <summary>上级用户组ID（顶级为 100000）</summary>
        public string PARENT_ID { get; set; }

        /// <summary>编号</summary>
        public string USERGROUP_CODE { get; set; }

        /// <summary>名称</summary>
        public string USERGROUP_NAME { get; set; }

        /// <summary>备注</summary>
        public string USERGROUP_REMARK { get; set; }

        /// <summary>顺序</summary>
        public int? SEQ { get; set; }

        /// <summary>启用：1 启用 0 停用</summary>
        public int? ENABLE { get; set; }

        /// <summary>创建人</summary>
        public string CREATE_USERID { get; set; }

        /// <summary>创建时间</summary>
        public DateTime? CREATE_DATE { get; set; }
    }
}
