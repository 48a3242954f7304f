using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 岗位
    /// </summary>
    public class WELVALIA_POSITION
    {
        /// <summary>岗位ID</summary>
        public string P_ID { get; set; }

        /// <summary>岗位名称</summary>
        public string POSITION_NAME { get; set; }

        /// <summary>岗位描述</summary>
        public string POSITION_DSCR { get; set; }

        /// <summary>所属部门ID</summary>
        public string DEPT_ID { get; set; }

        /// <summary>顺序</summary>
        public int? SEQ_NO { get; set; }

        /// <summary>创建人</summary>
        public string CREATE_USER { get; set; }

        /// <summary>创建时间</summary>
        public DateTime? CREATE_DATE { get; set; }
    }
}
