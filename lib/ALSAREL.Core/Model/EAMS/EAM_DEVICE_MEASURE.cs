using System;

namespace ALSAREL.Core.Model.EAMS
{
    /// <summary>
    /// 计量设备台账 EAM_DEVICE_MEASURE
    /// </summary>
    public class EAM_DEVICE_MEASURE
    {
        /// <summary>
        /// 主键（GUID）
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 设备ID（EAM_DEVICE_INFO.P_ID）
        /// </summary>
        public string DEVICE_ID { get; set; }

        /// <summary>
        /// 设备编号
        /// </summary>
        public string DEVICE_NO { get; set; }

        /// <summary>
        /// 设备名称
        /// </summary>
        public string DEVICE_NAME { get; set; }

        /// <summary>
        /// 上次检验日期
        /// </summary>
        public DateTime? LAST_DATE { get; set; }

        /// <summary>
        /// 下次检验日期
        /// </summary>
        public DateTime? NEXT_DATE { get; set; }

        /// <summary>
        /// 检验周期（月）
        /// </summary>
        public decimal? INSPECTION_CYCLE { get; set; }

        /// <summary>
        /// 提前提醒（天）
        /// </summary>
        public decimal? WARN_CYCLE { get; set; }

        /// <summary>
        /// 检验类型
        /// </summary>
        public string INSPECT_TYPE { get; set; }

        /// <summary>
        /// 检验人
        /// </summary>
        public string INSPECT_PERSON { get; set; }

        /// <summary>
        /// 检验部门ID
        /// </summary>
        public string INSPECT_DEPT_ID { get; set; }

        /// <summary>
        /// 检验部门
        /// </summary>
        public string INSPECT_DEPT_NAME { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CREATE_DATE { get; set; }

        /// <summary>
        /// 创建人（用户名）
        /// </summary>
        public string CREATE_USER { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? MODIFY_DATE { get; set; }

        /// <summary>
        /// 修改人（用户名）
        /// </summary>
        public string MODIFY_USER { get; set; }
    }
}
