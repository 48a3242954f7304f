using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 特护机组 EAM_UNIT
    /// </summary>
    public class EAM_UNIT
    {
        /// <summary>
        /// 机组编码
        /// </summary>
        public string UNIT_ID { get; set; }

        /// <summary>
        /// 机组名称
        /// </summary>
        public string UNIT_NAME { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public int UNIT_STATE { get; set; }

        /// <summary>
        /// 所属单位（部门ID）
        /// </summary>
        public string SUBSIDIARY_UNIT { get; set; }

        /// <summary>
        /// 负责人ID
        /// </summary>
        public string PERSON_ID { get; set; }

        /// <summary>
        /// 负责人
        /// </summary>
        public string PERSON_NAME { get; set; }

        /// <summary>
        /// 创建人（用户ID）
        /// </summary>
        public string CREATE_USER { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CREATE_DATE { get; set; }
    }
}
