using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 角色
    /// </summary>
    public class WELVALIA_ROLE
    {
        /// <summary>角色ID</summary>
        public string ROLE_ID { get; set; }

        /// <summary>上级角色ID（顶级为 100000）</summary>
        public string PARENT_ID { get; set; }

        /// <summary>角色名称</summary>
        public string ROLE_NAME { get; set; }

        /// <summary>备注</summary>
        public string ROLE_REMARK { get; set; }

        /// <summary>启用：1 启用 0 停用</summary>
        public int? ENABLE { get; set; }

        /// <summary>创建人</summary>
        public string CREATE_USERID { get; set; }

        /// <summary>创建时间</summary>
        public DateTime? CREATE_DATE { get; set; }

        /// <summary>修改人</summary>
        public string MODIFY_USERID { get; set; }

        /// <summary>修改时间</summary>
        public DateTime? MODIFY_DATE { get; set; }
    }
}
