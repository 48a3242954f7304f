using System;

namespace ALSAREL.Core.Model.EAMS
{
    /// <summary>
    /// 计量设备台账（含设备所属部门、检验内容）
    /// </summary>
    public class EAM_DEVICE_MEASURE_CUSTOM : EAM_DEVICE_MEASURE
    {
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
