using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 机组特护记录 EAM_UNIT_RECORD
    /// </summary>
    public class EAM_UNIT_RECORD
    {
        /// <summary>
        /// 主键（GUID）
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 机组编码
        /// </summary>
        public string UNIT_ID { get; set; }

        /// <summary>
        /// 记录类别（0–4）
        /// </summary>
        public int RECORD_CLASS { get; set; }

        /// <summary>
        /// 是否处理
        /// </summary>
        public int RECORD_ISHANDLE { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string RECORD_CONTENT { get; set; }

        /// <summary>
        /// 处理
        /// </summary>
        public string RECORD_HANDLE { get; set; }

        /// <summary>
        /// 结果
        /// </summary>
        public string RECORD_RESULT { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string REMARK { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CREATE_DATE { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string CREATE_USER { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? MODIFY_DATE { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public string MODIFY_USER { get; set; }
    }
}
