using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 润滑记录 EAM_LUBRICATION_RECORD
    /// </summary>
    public class EAM_LUBRICATION_RECORD
    {
        /// <summary>
        /// 主键（GUID）
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 润滑点
        /// </summary>
        public string POINT_ID { get; set; }

        /// <summary>
        /// 操作：1 加油 2 换油
        /// </summary>
        public decimal OPERATE_TYPE { get; set; }

        /// <summary>
        /// 实际油品
        /// </summary>
        public string ACTUAL_OIL_ID { get; set; }

        /// <summary>
        /// 实际油品名称
        /// </summary>
        public string ACTUAL_OIL_NAME { get; set; }

        /// <summary>
        /// 实际用量
        /// </summary>
        public decimal? ACTUAL_AMOUNT { get; set; }

        /// <summary>
        /// 润滑时间
        /// </summary>
        public DateTime? LUBRICATE_DATE { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string REMARK { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CREATE_DATE { get; set; }

        /// <summary>
        /// 创建人（用户ID）
        /// </summary>
        public string CREATE_USER { get; set; }
    }
}
