using System;

namespace ALSAREL.Core.Model.EAMS
{
    /// <summary>
    /// 检验计划明细 EAM_INSPECT_PLAN_DETAIL
    /// </summary>
    public class EAM_INSPECT_PLAN_DETAIL
    {
        /// <summary>
        /// 主键（GUID）
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 计划ID
        /// </summary>
        public string PLAN_ID { get; set; }

        /// <summary>
        /// 类别：1 特种设备 2 计量设备 3 计量器具
        /// </summary>
        public string SORT_ID { get; set; }

        /// <summary>
        /// 设备编号（计量器具为器具编号 MEASURE_ID）
        /// </summary>
        public string DEVICE_ID { get; set; }

        /// <summary>
        /// 设备名称
        /// </summary>
        public string DEVICE_NAME { get; set; }

        /// <summary>
        /// 检验部门ID
        /// </summary>
        public string INSPECT_DEPT_ID { get; set; }

        /// <summary>
        /// 检验部门
        /// </summary>
        public string INSPECT_DEPT_NAME { get; set; }

        /// <summary>
        /// 检验内容
        /// </summary>
        public string INSPECT_DETAILS { get; set; }

        /// <summary>
        /// 检验类型
        /// </summary>
        public string INSPECT_TYPE { get; set; }

        /// <summary>
        /// 检验人
        /// </summary>
        public string INSPECT_PERSON { get; set; }

        /// <summary>
        /// 上次检验日期
        /// </summary>
        public DateTime? LAST_DATE { get; set; }

        /// <summary>
        /// 下次（计划）检验日期
        /// </summary>
        public DateTime? NEXT_DATE { get; set; }

        /// <summary>
        /// 状态：0 待检验 1 已检验
        /// </summary>
        public decimal? STATUS { get; set; }

        /// <summary>
        /// 顺序
        /// </summary>
        public decimal? SEQ_NO { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CREATE_DATE { get; set; }

        /// <summary>
        /// 创建人（用户名）
        /// </summary>
        public string CREATE_USER { get; set; }
    }
}
