using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 设备状态变更申请 EAM_DEVICE_STATUS_APPLY（STATUS：0 未提交）
    /// </summary>
    public class EAM_DEVICE_STATUS_APPLY
    {
        /// <summary>申请ID</summary>
        public string APPLY_ID { get; set; }

        /// <summary>申请名称</summary>
        public string APPLY_NAME { get; set; }

        /// <summary>变更后的状态</summary>
        public decimal? TYPE { get; set; }

        /// <summary>申请状态</summary>
        public decimal? STATUS { get; set; }

        /// <summary>费用</summary>
        public decimal? COST { get; set; }

        /// <summary>结算周期</summary>
        public decimal? SETTLEMENT_CYCLE { get; set; }

        /// <summary>经办人</summary>
        public string OPERATE_USER { get; set; }

        /// <summary>经办日期</summary>
        public DateTime? OPERATE_DATE { get; set; }

        /// <summary>创建人</summary>
        public string CREATE_USER { get; set; }

        /// <summary>创建时间</summary>
        public DateTime? CREATE_DATE { get; set; }
    }
}
