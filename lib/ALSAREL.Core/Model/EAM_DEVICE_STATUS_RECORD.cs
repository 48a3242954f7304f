using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 设备状态变更明细 EAM_DEVICE_STATUS_RECORD（DEVICE_ID 为设备编号）
    /// </summary>
    public class EAM_DEVICE_STATUS_RECORD
    {
        /// <summary>明细ID</summary>
        public string P_ID { get; set; }

        /// <summary>申请ID</summary>
        public string APPLY_ID { get; set; }

        /// <summary>设备编号</summary>
        public string DEVICE_ID { get; set; }

        /// <summary>设备名称</summary>
        public string DEVICE_NAME { get; set; }

        /// <summary>原部门</summary>
        public string RESOURCE_DEPT { get; set; }

        /// <summary>原装置</summary>
        public string RESOURCE_EQ { get; set; }

        /// <summary>新部门</summary>
        public string DESTINATION_DEPT { get; set; }

        /// <summary>新装置</summary>
        public string DESTINATION_EQ { get; set; }

        /// <summary>变更前状态</summary>
        public decimal? STATUS_BEFORE { get; set; }

        /// <summary>变更后状态</summary>
        public decimal? STATUS_AFTER { get; set; }

        /// <summary>变更类型</summary>
        public decimal? TYPE { get; set; }

        /// <summary>费用</summary>
        public decimal? COST { get; set; }

        /// <summary>单价</summary>
        public decimal? PRICE { get; set; }

        /// <summary>结算周期</summary>
        public decimal? SETTLEMENT_CYCLE { get; set; }

        /// <summary>备注</summary>
        public string REMARK { get; set; }

        /// <summary>创建人</summary>
        public string CREATE_USER { get; set; }

        /// <summary>创建时间</summary>
        public DateTime? CREATE_DATE { get; set; }
    }
}
