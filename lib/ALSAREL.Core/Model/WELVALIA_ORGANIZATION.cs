using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 部门
    /// </summary>
    public class WELVALIA_ORGANIZATION
    {
        /// <summary>部门ID</summary>
        public string ORGANIZATION_ID { get; set; }

        /// <summary>上级部门ID（顶级为 100000）</summary>
        public string PARENT_ID { get; set; }

        /// <summary>编号</summary>
        public string ORGANIZATION_CODE { get; set; }

        /// <summary>名称</summary>
        public string ORGANIZATION_NAME { get; set; }

        /// <summary>备注</summary>
        public string ORGANIZATION_REMARK { get; set; }

        /// <summary>同级顺序（1 起连续）</summary>
        public int? SEQ { get; set; }

        /// <summary>启用：1 启用 0 停用</summary>
        public short? ENABLE { get; set; }

        /// <summary>是否筛选部门：1 是 0 否</summary>
        public int? isscdept { get; set; }

        /// <summary>创建人</summary>
        public string CREATE_USERID { get; set; }

        /// <summary>创建时间</summary>
        public DateTime? CREATE_DATE { get; set; }
    }
}
