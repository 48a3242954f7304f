using System;

namespace ALSAREL.Core.Model.EAMS
{
    /// <summary>
    /// 计量设备台账（含设备所属部门、检验内容）
    /// </summary>
    public class EAM_DEVICE_MEASURE_CUSTOM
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
        /// 检验内容（检验类型名称）
        /// </summary>
        public string INSPECT_CONTENT { get; set; }

        /// <summary>
        /// 设备所属部门
        /// </summary>
        public string DEPT_ID { get; set; }
    }
}
