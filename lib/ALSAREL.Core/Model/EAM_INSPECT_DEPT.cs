using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 检验机构
    /// </summary>
    public class EAM_INSPECT_DEPT
    {
        /// <summary>机构ID</summary>
        public string DEPT_ID { get; set; }

        /// <summary>机构名称</summary>
        public string DEPT_NAME { get; set; }

        /// <summary>描述</summary>
        public string DEPT_DSCR { get; set; }

        /// <summary>顺序</summary>
        public decimal? SEQ_NO { get; set; }

        /// <summary>创建时间</summary>
        public DateTime? CREATE_DATE { get; set; }

        /// <summary>创建人</summary>
        public string CREATE_USER { get; set; }
    }
}
