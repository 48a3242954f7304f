using System;

namespace ALSAREL.Core.Model.EAMS
{
    /// <summary>
    /// 检验记录 EAM_INSPECT_RECORD
    /// </summary>
    public class EAM_INSPECT_RECORD
    {
        /// <summary>
        /// 主键（GUID）
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 计划明细ID
        /// </summary>
        public string PLAN_ID { get; set; }

        /// <summary>
        /// 类别：1 特种设备 2 计量设备 3 计量器具
        /// </summary>
        public string SORT_ID { get; set; }

        /// <summary>
        /// 设备编号（计量器具为器具编号）
        /// </summary>
        public string DEVICE_ID { get; set; }

        /// <summary>
        /// 设备名称
        /// </summary>
        public string DEVICE_NAME { get; set; }

        /// <summary>
        /// 检验日期
        /// </summary>
        public DateTime? INSPECT_DATE { get; set; }

        /// <summary>
        /// 有效期至
        /// </summary>
        public DateTime? VALIDITY_DATE { get; set; }

        /// <summary>
        /// 检验人
        /// </summary>
        public string INSPECT_PERSON { get; set; }

        /// <summary>
        /// 检验类型
        /// </summary>
        public string INSPECT_TYPE { get; set; }

        /// <summary>
        /// 检验部门ID
        /// </summary>
        public string INSPECT_DEPT_ID { get; set; }

        /// <summary>
        /// 检验部门
        /// </summary>
        public string INSPECT_DEPT_NAME { get; set; }

        /// <summary>
        /// 证书编号
        /// </summary>
        public string CERTIFICATE_CODING { get; set; }

        /// <summary>
        /// 证书名称
        /// </summary>
        public string CERTIFICATE_NAME { get; set; }

        /// <summary>
        /// 创建人（用户名）
        /// </summary>
        public string CREATE_USER { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CREATE_DATE { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string REMARK { get; set; }
    }
}
