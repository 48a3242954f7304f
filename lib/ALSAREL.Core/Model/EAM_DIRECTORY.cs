using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 档案目录模板
    /// </summary>
    public class EAM_DIRECTORY
    {
        /// <summary>主键</summary>
        public string P_ID { get; set; }

        /// <summary>目录名称</summary>
        public string DIRECTORY_NAME { get; set; }

        /// <summary>目录描述</summary>
        public string DIRECTORY_DSCR { get; set; }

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
